// Stand-in for NGUI's UIRoot: used only as a component type here.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
