/*
 * A lobby theme button that shows a theme's icon and number. It switches between a highlighted and
 * a dimmed look by changing depth and color. When pressed, it asks the lobby stage info to change
 * to its theme.
 */
using UnityEngine;

public class GUIThemeButton : MonoBehaviour 
{
    public UISprite m_themeBackground;
    public UISprite m_themeIconImage;
    public UILabel m_themeNumberLabel;
    public int m_themeBackground_on_depth = 3;
    public int m_themeBackground_off_depth = 1;
    public Color m_theme_on_color = new Color(1f, 1f, 1f, 1f);
    public Color m_theme_off_color = new Color(0.7647059f, 0.7647059f, 0.7647059f, 1f);

    private GameThemeData m_gameThemeData = null;

    /// <summary>
    /// Must run before OnChangeTheme, which reads the stored theme data.
    /// </summary>
    public void InitThemeButton(GameThemeData data)
    {
        m_gameThemeData = data;

        // 테마 이미지를 로딩한다.
        m_themeIconImage.spriteName = m_gameThemeData.IconName;

        // 테마 넘버를 입력한다.
        m_themeNumberLabel.text = data.ID.ToString();
    }
   
    public void OnThemeButton()
    {
        // The on and off states differ only in background depth and one shared tint applied to the
        // background, icon and label.
        m_themeBackground.depth = m_themeBackground_on_depth;
        m_themeBackground.color = m_theme_on_color;
        m_themeIconImage.color = m_theme_on_color;
        m_themeNumberLabel.color = m_theme_on_color;
    }

    public void OffThemeButton()
    {
        m_themeBackground.depth = m_themeBackground_off_depth;
        m_themeBackground.color = m_theme_off_color;
        m_themeIconImage.color = m_theme_off_color;
        m_themeNumberLabel.color = m_theme_off_color;
    }

    public void OnChangeTheme()
    {
        XCSingleton<GUILobbyStageInfo>.instance.ChangeTheme(m_gameThemeData.InternalName);
    }
}
