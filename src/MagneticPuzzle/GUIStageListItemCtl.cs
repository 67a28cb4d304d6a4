/*
 * Stage list entry that shows a stage name and starts that stage by setting GameManager.stageName
 * and loading the "MagneticPuzzle" scene.
 */
using UnityEngine;

namespace MagneticPuzzle
{
    public class GUIStageListItemCtl : MonoBehaviour
    {
        public UnityEngine.UI.Text m_stageNameText = null;

        string m_stageName = null;

        public void Init(string stageName)
        {
            m_stageName = stageName;
            m_stageNameText.text = "~" + m_stageName + "~";
        }

        public void OnStartGame()
        {
            // Init must run first, or the stage name set here is null.
            GameManager.stageName = m_stageName;
            GUILoadingCtrl.LoadLevel("MagneticPuzzle");
        }

        // Use this for initialization
        void Start()
        {
	    
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
