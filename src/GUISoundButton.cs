/*
 * A toggle for background music or effects sound, chosen by m_isBGM. The toggle is checked when
 * that sound is off. It is set this way at Start and again after each press, which flips the
 * SoundManager state.
 */
using UnityEngine;
using UnityEngine.UI;

using MagneticPuzzle;

public class GUISoundButton : MonoBehaviour
{
    private UIToggle m_toggle;
    public bool m_isBGM;

    void Start()
    {
        // For example, if BGM is on at Start, the toggle starts unchecked.
        m_toggle = GetComponent<UIToggle>();
        if (m_isBGM)
        {
            if (SoundManager.instance.IsBGMOn)
            {
                m_toggle.Set(false);
            }
            else
            {
                m_toggle.Set(true);
            }
        }
        else
        {
            if (SoundManager.instance.IsVFXOn)
            {
                m_toggle.Set(false);
            }
            else
            {
                m_toggle.Set(true);
            }
        }
    }

    void Update()
    {

    }

    public void OnButtonDown()
    {
        if (m_isBGM)
        {
            if(SoundManager.instance.IsBGMOn)
            {
                SoundManager.instance.OffBGM();
            }
            else
            {
                SoundManager.instance.OnBGM();
            }
            // After a press the toggle is set to the opposite of the new sound state.
            m_toggle.Set(!SoundManager.instance.IsBGMOn);
        }
        else
        {
            // The effects branch mirrors the BGM branch, using the VFX state.
            if (SoundManager.instance.IsVFXOn)
            {
                SoundManager.instance.OffVFX();
            }
            else
            {
                SoundManager.instance.OnVFX();
            }
            m_toggle.Set(!SoundManager.instance.IsVFXOn);
        }

    }
}
