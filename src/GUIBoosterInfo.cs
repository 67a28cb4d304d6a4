/*
 * Shows a booster's icon and guide text in a popup and lets the player cancel an in-game booster
 * that is in use. A static reference is filled lazily: Awake stores the first instance, and the
 * instance property searches under the UIRoot, inactive children included, when nothing is stored
 * yet.
 */
using UnityEngine;

public class GUIBoosterInfo : MonoBehaviour
{
    private static GUIBoosterInfo s_guiBoosterInfo;
    public GameObject[] m_cancelButtons;
    public UITexture[] m_boosterIcons;
    public UILabel m_boosterDesc;

    public static GUIBoosterInfo instance
    {
        get
        {
            if (s_guiBoosterInfo == null)
            {
                UIRoot uiRoot = GameObject.FindObjectOfType<UIRoot>();
                s_guiBoosterInfo = uiRoot.GetComponentInChildren<GUIBoosterInfo>(true);
            }

            return s_guiBoosterInfo;
        }
    }

    void Awake()
    {
        if (s_guiBoosterInfo == null)
        {
            s_guiBoosterInfo = this;
        }
    }
    
    public void ShowBoosterInfo(BoosterData boosterData, int index)
    {
        gameObject.SetActive(true);

        for (int i = 0; i < m_cancelButtons.Length; ++i)
        {
            // Only the cancel button at the given index is shown. The index must also be valid for
            // m_boosterIcons, which is indexed next.
            if (i == index)
            {
                m_cancelButtons[i].SetActive(true);
            }
            else
            {
                m_cancelButtons[i].SetActive(false);
            }
        }

        m_boosterIcons[index].mainTexture = XCSingleton<MagneticPuzzle.ResourceManager>.instance.GetBoosterIconTexture(boosterData.IconName, true);
        m_boosterDesc.text = DataManager.instance.String.Get(boosterData.UserGuide);
    }

    public void CancelBooster()
    {
        // The booster is disabled only when one is in use; the popup closes either way.
        if (XCSingleton<MagneticPuzzle.GameManager>.instance.IsUsingInGameBooster == true)
        {
            XCSingleton<MagneticPuzzle.GameManager>.instance.InGameBoosterDelegate.DisableBooster();
        }
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
