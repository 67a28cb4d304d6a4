/*
 * Takes press and drag messages but leaves both handlers empty, so neither has any effect.
 */
using UnityEngine;

public class GUIDragCtrl : MonoBehaviour {
    public GUIDragCtrl() {
    }

    void OnPress(bool pressed) {

    }

    void OnDrag(Vector2 delta) {
    }

}
