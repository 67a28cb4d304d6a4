using UnityEngine;

namespace MagneticPuzzle
{
    /// <summary>
    /// The notice of a booster the player has just unlocked (shown after a clear); a tap or a few
    /// seconds close it.
    /// </summary>
    public class GUIGetBoosterInfo : MonoBehaviour
    {
        public UILabel m_nameLabel;
        public UILabel m_descLabel;
        public UI2DSprite m_iconSprite;
        public float m_showTime = 3f;

        float m_time;

        public void Init(BoosterData boosterData)
        {
            m_nameLabel.text = DataManager.instance.String.Get(boosterData.UIName);
            m_descLabel.text = DataManager.instance.String.Get(boosterData.Description);
            m_iconSprite.sprite2D = XCSingleton<ResourceManager>.instance.GetBoosterIconSprite(boosterData.IconName);

            m_time = 0f;
            gameObject.SetActive(true);
        }

        void Update()
        {
            m_time += Time.deltaTime;
            if (m_time >= m_showTime || Input.GetMouseButtonDown(0))
                gameObject.SetActive(false);
        }
    }
}
