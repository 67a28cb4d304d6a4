// Stand-in for NGUI's SpringPosition: only its target is read here.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
}
