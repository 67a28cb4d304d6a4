/*
 * Each frame gives the sprite on this object the enabled or the disabled color, depending on
 * whether the target button component is enabled.
 */
using UnityEngine;
public class GUIFollowButtonColor : MonoBehaviour {

    public UIButton m_targetButton;

    public Color m_enabledColor;
    public Color m_disabledColor;

    private UISprite m_currentSprite;

    public GUIFollowButtonColor() {
    }

    void Start() {
        m_currentSprite = GetComponent<UISprite>();
    }

    /// <summary>
    /// Does nothing until Start has found a UISprite and while no target button is set.
    /// </summary>
    void Update() {
        if (m_currentSprite == null) {
            return;
        }

        if (m_targetButton == null) {
            return;
        }

        // This reads the component's enabled flag, so the color changes when the UIButton
        // component itself is turned off.
        if (m_targetButton.enabled) {
            m_currentSprite.color = m_enabledColor;
        }
        else {
            m_currentSprite.color = m_disabledColor;
        }
    }

}
