/*
 * Writes the current score into a Unity UI Text every frame as "Score : " followed by the value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MagneticPuzzle
{
    public class GUIScoreCtl : MonoBehaviour
    {
        public Text m_scoreText;

        void Start()
        {
        
        }
    
        void Update()
        {
            m_scoreText.text = "Score : " + GameManager.instance.Score.ToString();
        }
    }
}
