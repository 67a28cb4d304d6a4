/*
 * Sets a label's font and text from the string table each time the object is enabled. m_string
 * serves as the lookup key and as the fallback text when the table has no entry.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class GUILocalizationText : MonoBehaviour
{
    public string m_string;
    private UILabel m_label;

    void Awake()
    {
        m_label = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        UpdateLocalization();
    }

    public void UpdateLocalization()
    {
        // The font is applied even when m_string is empty, in which case the text is left alone.
        m_label.trueTypeFont = XCSingleton<FontSelector>.instance.CurrentUIFont;
        // 지역화가 필요 없는 텍스트는 리턴한다.
        if (string.IsNullOrEmpty(m_string))
        {
            return;
        }

        string localizedText = DataManager.instance.String.Get(m_string);

        if (string.IsNullOrEmpty(localizedText))
        {
            // 지역화 데이터가 없는 경우는 기본값(m_string)을 출력 해준다. 
            m_label.text = m_string;
        }
        else
        {
            // 지역화 데이터가 있는 경우
            m_label.text = localizedText;
        }
    }
}
