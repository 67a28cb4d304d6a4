/*
 * Picks the UI font for the language code held by DataManager and caches it: the first read of
 * CurrentUIFont scans fontInfos, falls back to the first entry when nothing matches, and
 * ClearCurrentUIFont empties the cache so the next read scans again.
 */
using UnityEngine;

public class FontSelector :  XCSingletonSeamless<FontSelector>
{
    [System.Serializable]
    public struct FontInfo
    {
        public string languageCode;
        public Font uiFont;
    }

    public FontInfo[]   fontInfos;

    private Font        m_currentUIFont;

    
    public Font CurrentUIFont
    {
        get
        {
            if (m_currentUIFont == null)
            {
                // There is no break, so with duplicate codes the last match wins.
                for (int i = 0; i < fontInfos.Length; i++)
                {
                    if (fontInfos[i].languageCode == DataManager.instance.LanguageCode)
                    {
                        m_currentUIFont = fontInfos[i].uiFont;
                    }
                }
            }

            if (m_currentUIFont == null && fontInfos.Length > 0)
            {
                m_currentUIFont = fontInfos[0].uiFont;
            }

            return m_currentUIFont;
        }
    }


    public void ClearCurrentUIFont()
    {
        m_currentUIFont = null;
    }
}
