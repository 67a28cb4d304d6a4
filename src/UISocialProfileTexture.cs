/*
 * Hides its object on Awake and, when the social login flag is set, asks SocialManager for the
 * profile photo. SetPhoto shows the object again and applies the photo if one arrived.
 */
using UnityEngine;

public class UISocialProfileTexture : MonoBehaviour
{
    public GameObject       m_gameObject;
    public UITexture        m_texture;

    public UISocialProfileTexture()
    {
    }

    private void Awake()
    {
        // Unassigned fields fall back to this object's own UITexture and GameObject.
        if (null == m_texture)
        {
            m_texture = GetComponent<UITexture>();
        }

        if (null == m_gameObject)
        {
            m_gameObject = gameObject;
        }

        Show(false);
        
        if (XCSingleton<SocialManager>.instance.IsFacebookLoggedIn)
        {
            XCSingleton<SocialManager>.instance.LoadProfilePhoto(SetPhoto);
        }
    }

    private void SetPhoto(Texture2D photo)
    {
        Show(true);

        // A null photo still shows the object and keeps the texture that was already set.
        if (null != m_texture && null != photo)
        {
            m_texture.mainTexture = photo;
        }
    }

    private void Show(bool show)
    {
        gameObject.SetActive(show);
    }
}
