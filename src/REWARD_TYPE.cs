/*
 * Reward kinds numbered from RT_GOLD = 0: essence, heart, booster and RT_CHAR.
 */
using UnityEngine;

public enum REWARD_TYPE
{
    RT_GOLD = 0,
    RT_ESSENCE ,
    RT_HEART ,
    RT_BOOSTER,
    RT_CHAR ,
};
