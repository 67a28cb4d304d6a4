using UnityEngine;

/// <summary>
/// The lobby's theme picker: a theme button moves the stage map to that theme without the ship.
/// </summary>
public class GUILobbyStageInfo : XCSingleton<GUILobbyStageInfo>
{
    public void ChangeTheme(string themeInternalName)
    {
        XCSingleton<LobbyGUIManager>.instance.ChangeGUIStageMapCtrl(themeInternalName, true, false);
    }
}
