/*
 * Shows a two-button confirmation dialog with a title, text and button labels supplied by the
 * caller, and reports the press through windowBtnEvent with index 0 for no and 1 for yes. The
 * static instance is set by Awake or OnInitialize and cleared in OnDestroy. When it is unset, the
 * getter searches under the scene's UIRoot, including inactive objects.
 */
using UnityEngine;

public class GUIYesOrNoPanel : MonoBehaviour, IGUISingleton
{
    public UILabel				m_titleLabel;
    public	UILabel				m_textLabel;
    public	UILabel				m_noBtnLabel;
    public	UILabel				m_yesBtnLabel;
    
    public delegate void WindowBtnEvent(GUIYesOrNoPanel panel, int index);
    public event WindowBtnEvent	windowBtnEvent;
    
    public static GUIYesOrNoPanel instance
    {
        get
        {
            if (s_instance == null)
            {
                UIRoot root = Object.FindObjectOfType<UIRoot>();
                // Passing true finds the panel even while it is hidden, before its own Awake has
                // run.
                s_instance = root.GetComponentInChildren<GUIYesOrNoPanel>(true);
            }
            return s_instance;
        }
    }
    
    public void OnInitialize()
    {
        s_instance = this;
    }
    
    void Awake()
    {
        s_instance = this;
    }
    
    void OnDestroy()
    {
        s_instance = null;
    }
    
    public void OpenPanel(string title, string text, string no, string yes)
    {
        gameObject.SetActive(true);
        m_titleLabel.text	= title;
        m_textLabel.text	= text;
        m_noBtnLabel.text	= no;
        m_yesBtnLabel.text	= yes;
    }
    
    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }
    
    public void NoBtnClicked()
    {
        if (windowBtnEvent != null)
        {
            windowBtnEvent(this, 0);
        }
        // All subscribers are dropped after a press, so callers must subscribe again for each
        // dialog. The panel does not close itself here, so the handler has to call ClosePanel.
        windowBtnEvent = null;
    }
    
    public void YesBtnClicked()
    {
        if (windowBtnEvent != null)
        {
            windowBtnEvent(this, 1);
        }
        windowBtnEvent = null;
    }
    
    #region MEMBER VARIABLE
    public static GUIYesOrNoPanel	s_instance;
    #endregion
}
