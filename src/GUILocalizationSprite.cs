/*
 * On start, sets the sprite renderer to the first entry whose language code matches the current
 * language. With no match, the renderer keeps its existing sprite.
 */
using UnityEngine;

public class GUILocalizationSprite : MonoBehaviour
{
    public LocalSprite[] m_localSprite;

    private SpriteRenderer m_spriteRenderer;

    public GUILocalizationSprite()
    { 
    }

    void Awake()
    {
        m_spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        for (int i = 0; i < m_localSprite.Length; i++)
        {
            if (m_localSprite[i].languageCode == DataManager.instance.LanguageCode)
            {
                m_spriteRenderer.sprite = m_localSprite[i].sprite;
                break;
            }
        }
    }
}
