/*
 * Shows a smoothed frame time and frame rate on the UILabel of the same object, updated every
 * frame.
 */
using UnityEngine;

public class GUIFPSDisplay : MonoBehaviour {

    float deltaTime = 0.0f;

    private UILabel m_label;

    public GUIFPSDisplay() {
    }

    void Awake() {
        m_label = GetComponent<UILabel>();
    }

    void Update() {
        if (m_label == null) {
            return;
        }

        // Moves the average a tenth of the way toward the newest frame time: from 0.020 with a
        // 0.010 frame it becomes 0.019.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;

        // "0." rounds the frame rate to a whole number, while the milliseconds keep one decimal
        // place.
        m_label.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
    }
}
