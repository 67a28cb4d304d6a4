// Stand-in for NGUI's UICamera: used only as a component type here.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
