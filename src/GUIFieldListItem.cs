/*
 * Drives one theme entry in the field navigation list. Init looks up the theme, checks whether its
 * first stage is open, and reads the theme's star box and the player's star count. It then fills
 * the name, star slider, star label and icon, and draws the entry as locked or unlocked. Update
 * repeats the same lookups every frame so the entry follows progress made elsewhere. The two
 * buttons open the star box panel or move the stage map to this theme, and both do nothing while
 * the theme is locked.
 */
using MagneticPuzzle;
using UnityEngine;

public class GUIFieldListItem : MonoBehaviour {
    public GameObject m_lockObject;
    public UILabel m_themeNameLabel;
    public UISlider m_starSlider;
    public UILabel m_starLabel;
    public UIButton m_starButton;
    public UIButton m_rewardButton;
    public UISprite m_buttonSprite;
    public UILabel m_buttonLabel;
    public UITexture m_themeTexture;

    private string m_themeName;

    private GameThemeData m_gameThemeData;
    private StarBoxData m_starBoxData;
    private StarBoxInfo m_starBoxInfo;

    /// <summary>
    /// Set by Init and Update from whether the theme's first stage is open; both button handlers
    /// check it.
    /// </summary>
    private bool m_isUnlock = false;
    /// <summary>
    /// True while the player has fewer stars in the theme than the star box needs; it selects the
    /// "reward" button look over the "get" look.
    /// </summary>
    private bool m_isProgress;

    private GUIFieldNavigationCtrl m_guiFieldNavigationCtrl;

    public GUIFieldListItem() {
    }

    /// <summary>
    /// Must run before the first Update, because Update reads m_gameThemeData and m_starBoxData,
    /// which only Init sets.
    /// </summary>
    public void Init(string themeName, GUIFieldNavigationCtrl guiFieldNavigationCtrl) {
        m_guiFieldNavigationCtrl = guiFieldNavigationCtrl;
        m_themeName = themeName;
        m_gameThemeData = DataManager.instance.GameTheme.GetThemeData(m_themeName);

        m_themeNameLabel.text = DataManager.instance.String.Get(m_gameThemeData.ThemeName);

        GameStageData gameStageData = DataManager.instance.GameStage.GetStageData(m_gameThemeData.StageDatas[0]);
        // A theme counts as unlocked when its first stage, StageDatas[0], is open.
        m_isUnlock = XCSingleton<UserDataManager>.instance.IsStageOpen(gameStageData);

        m_starBoxData = DataManager.instance.StarBox.GetStarBoxDataInTheme(m_gameThemeData.InternalName);
        m_starBoxInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStarBoxInfo(m_starBoxData.InternalName);

        int starCount = XCSingleton<UserDataManager>.instance.StageClearData.GetThemeStarNum(m_starBoxData.ThemeName);
        int needStarCount = m_starBoxData.NeedStar;

        m_isProgress = true;
        if (starCount >= needStarCount) {
            m_isProgress = false;
        }

        m_starSlider.value = (float)starCount / (float)needStarCount;

        // The label never shows more than the requirement: 25 stars against 20 needed reads
        // "20/20".
        m_starLabel.text = Mathf.Min(starCount, needStarCount).ToString() + "/" + needStarCount.ToString();

        m_themeTexture.mainTexture = XCSingleton<ResourceManager>.instance.GetFieldIconTexture(m_gameThemeData.IconName);

        if (m_isUnlock) {
            UnlockField();
        }
        else {
            LockField();
        }
    }

    /// <summary>
    /// Repeats the state part of Init each frame, so the lock state, star count and button look
    /// follow changes made in other panels.
    /// </summary>
    public void Update() {
        GameStageData gameStageData = DataManager.instance.GameStage.GetStageData(m_gameThemeData.StageDatas[0]);
        m_isUnlock = XCSingleton<UserDataManager>.instance.IsStageOpen(gameStageData);

        m_starBoxInfo = XCSingleton<UserDataManager>.instance.StageClearData.GetStarBoxInfo(m_starBoxData.InternalName);

        int starCount = XCSingleton<UserDataManager>.instance.StageClearData.GetThemeStarNum(m_starBoxData.ThemeName);
        int needStarCount = m_starBoxData.NeedStar;
        
        m_isProgress = true;
        if (starCount >= needStarCount) {
            m_isProgress = false;
        }

        m_starSlider.value = (float)starCount / (float)needStarCount;

        m_starLabel.text = Mathf.Min(starCount, needStarCount).ToString() + "/" + needStarCount.ToString();

        m_themeTexture.mainTexture = XCSingleton<ResourceManager>.instance.GetFieldIconTexture(m_gameThemeData.IconName);

        if (m_isUnlock) {
            UnlockField();
        }
        else {
            LockField();
        }
    }

    /// <summary>
    /// The theme name is drawn in grey, the lock overlay is shown and the button gets the
    /// "button_3" sprite and the lock text.
    /// </summary>
    public void LockField() {
        //필드 전체 회색으로!
        m_themeNameLabel.gradientTop = new Color(176.0f / 255.0f, 176.0f / 255.0f, 176.0f / 255.0f);
        m_themeNameLabel.gradientBottom = new Color(123.0f / 255.0f, 123.0f / 255.0f, 123.0f / 255.0f);
        m_lockObject.SetActive(true);
        m_buttonSprite.spriteName = "button_3";

        m_buttonLabel.text = DataManager.instance.String.Get("ui_navigation_lock");
    }
    /// <summary>
    /// Uses a blue gradient and picks one of three button looks: complete once the star box reward
    /// was received, reward while stars are short, and get once enough stars are collected.
    /// </summary>
    public void UnlockField() {
        m_themeNameLabel.gradientTop = new Color(17.0f / 255.0f, 168.0f / 255.0f, 229.0f / 255.0f);
        m_themeNameLabel.gradientBottom = new Color(5.0f / 255.0f, 214.0f / 255.0f, 233.0f / 255.0f);
        m_lockObject.SetActive(false);

        if ((m_starBoxInfo != null) && m_starBoxInfo.Received) {
            m_buttonSprite.spriteName = "button_3";
            m_buttonLabel.text = DataManager.instance.String.Get("ui_navigation_complete");
        }
        else if (m_isProgress) {
            m_buttonSprite.spriteName = "button_6";
            m_buttonLabel.text = DataManager.instance.String.Get("ui_navigation_reward");
        }
        else {
            m_buttonSprite.spriteName = "button_4";
            m_buttonLabel.text = DataManager.instance.String.Get("ui_navigation_get");
        }
    }

    /// <summary>
    /// The star box panel opens also while stars are still short, since m_isProgress is not checked
    /// here; only a locked theme or an already received box stops it.
    /// </summary>
    public void OnGetRewardBtn() {
        if (!m_isUnlock) {
            return;
        }

        if ((m_starBoxInfo != null) && m_starBoxInfo.Received) {
            return;
        }

        XCSingleton<LobbyGUIManager>.instance.OpenStarBoxPanel(m_starBoxData);
    }

    public void OnMoveToThemeBtn() {
        if (!m_isUnlock) {
            return;
        }

        // The stage map is switched first and the navigation is then closed through its
        // controller, which closes the menu panel.
        XCSingleton<LobbyGUIManager>.instance.ChangeGUIStageMapCtrl(m_themeName, true, false);
        m_guiFieldNavigationCtrl.ClosePanel();
    }
}
