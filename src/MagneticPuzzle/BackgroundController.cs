/*
 * Owns the stage's BackgroundPrefab and scrolls it each frame at a speed that eases toward a
 * target. Outside test mode, and when stage data exists, Init creates the prefab through
 * XCObjectPool by the name in the current stage's data row. It then initialises whichever prefab
 * is set. Update passes the current speed to the prefab unless the game loop is stopped. OnDisable
 * returns it to the pool and clears the reference.
 */
using UnityEngine;

namespace MagneticPuzzle
{
//스테이지가 진행될때 뒤에 깔리는 이미지를 제어한다.
	public class BackgroundController : MonoBehaviour
	{
        public float m_destSpeed;
        public BackgroundPrefab m_backgroundObject;
        public Transform m_bossPivot;
        public float m_speed = 10;

        /// <summary>
        /// Setting both values at once skips the easing in Update.
        /// </summary>
        public void SetSpeedImmediate(float speed)
        {
            m_speed = speed;
            m_destSpeed = speed;
        }
        public void SetDestSpeed(float speed)
        {
            m_destSpeed = speed;
        }

        public Transform bossPivot { get { return m_bossPivot; } }

        public void Init()
        {
            if (GameManager.gameStageData != null && !XCSingleton<GameManager>.instance.IsTestMode)
            {
                Google2u.ClientStageDataRow stageDataRow = Google2u.ClientStageData.Instance.GetRow(GameManager.gameStageData.InternalName);

                m_backgroundObject = XCSingleton<XCObjectPool>.instance.CreateObject(stageDataRow._BackgroundObjectPrefabName, "BackgroundImage/").GetComponent<BackgroundPrefab>();
            }

            if (m_backgroundObject != null)
            {
                m_backgroundObject.Init();
            }
        }
        void OnDisable()
        {
            if (null != m_backgroundObject)
            {
                XCSingleton<XCObjectPool>.instance.Destroy(m_backgroundObject.gameObject, false);
                m_backgroundObject = null;
            }
        }

        // Update is called once per frame
        public void Update()
        {
            if (GameManager.stopGameLoop)
            {
                return;
            }

            if (null == m_backgroundObject)
            {
                return;
            }

            // Closes a 2 × deltaTime share of the remaining gap each frame: at 60 fps, going from
            // 10 toward 20 moves to about 10.33.
            m_speed = Mathf.Lerp(m_speed, m_destSpeed, Time.deltaTime * 2f);

            m_backgroundObject.UpdateScroll(m_speed);
        }
	}
}
