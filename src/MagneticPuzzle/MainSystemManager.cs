using UnityEngine;
using ZNet.Data;

namespace MagneticPuzzle
{
    /// <summary>
    /// Owns the shared DataManager and loads it on first access.
    /// </summary>
    public class MainSystemManager : XCSingletonSeamless<MainSystemManager>
    {
        DataManager m_dataManager;

        /// <summary>
        /// The first read triggers Init, so the file load and string load happen lazily and only
        /// once while m_dataManager stays set.
        /// </summary>
        public DataManager dataManager
        {
            get
            {
                if (m_dataManager == null)
                {
                    Init();
                }

                return m_dataManager;
            }
        }

        // Use this for initialization
        void Init()
        {
            // DataManager는 파일로 저장됨.
            m_dataManager = DataManager.instance;
            // The load must run before LoadStringData, so string data is applied to a loaded
            // manager.
            m_dataManager.Load();

            // 기본 정보 Load
            m_dataManager.LoadStringData("KO");
        }

        /******** API DataModels ***********/
        public void LoadUserData()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
