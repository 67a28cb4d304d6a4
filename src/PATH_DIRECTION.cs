/*
 * Path lanes LEFT = 0, CENTER, RIGHT; MAX is 3, the lane count.
 */
using UnityEngine;


public enum PATH_DIRECTION
{
    LEFT = 0,
    CENTER,
    RIGHT,
    MAX
}
