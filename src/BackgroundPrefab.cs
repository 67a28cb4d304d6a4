using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolling scenery behind the board (one prefab a stage, BackgroundImage/): its layers
/// (BackgroundItem) run from the vanishing point toward the viewer at the speed the
/// BackgroundController gives, and the things the game puts on the road (stars won, coins,
/// the finish line, passed friends) run along with them until they go past.
/// </summary>
public class BackgroundPrefab : MonoBehaviour
{
    public Transform m_vanishingPoint;
    public Animator m_skyAnimator;

    /// <summary>
    /// How far the vanishing point moves sideways when the road turns.
    /// </summary>
    public float m_vanishingPointShift = 3f;

    public string m_starObjectName = "StarObject";
    public string m_coinObjectName = "CoinObject";
    public string m_finishObjectName = "FinishObject";
    public string m_friendObjectName = "FriendObject";

    BackgroundItem[] m_items = new BackgroundItem[0];
    float m_maxZ;
    Vector3 m_vanishingPointStart;
    List<BackgroundObject> m_roadObjects = new List<BackgroundObject>();
    BackgroundObject m_finishObject;

    Transform m_selfTransform = null;
    public Transform SelfTransform {
        get {
            if (m_selfTransform == null) {
                m_selfTransform = transform;
            }
            return m_selfTransform;
        }
    }

    public void Init()
    {
        m_vanishingPointStart = m_vanishingPoint.localPosition;

        m_items = GetComponentsInChildren<BackgroundItem>();
        m_maxZ = 0f;
        for (int i = 0; i < m_items.Length; i++)
        {
            m_items[i].Init(this, m_vanishingPoint);
            m_maxZ = Mathf.Max(m_maxZ, m_items[i].MaxZ);
        }

        for (int i = 0; i < m_roadObjects.Count; i++)
            XCSingleton<XCObjectPool>.instance.Destroy(m_roadObjects[i].gameObject);
        m_roadObjects.Clear();
        m_finishObject = null;
    }

    public void UpdateScroll(float speed)
    {
        for (int i = 0; i < m_items.Length; i++)
            m_items[i].UpdateScroll(speed, m_maxZ);

        // A road object that goes past is taken away from the list by OnRoadObjectEnd.
        BackgroundObject[] roadObjects = m_roadObjects.ToArray();
        for (int i = 0; i < roadObjects.Length; i++)
            roadObjects[i].UpdateScroll(speed, m_maxZ);
    }

    public void MoveVanishingPoint(PATH_DIRECTION direction)
    {
        Vector3 position = m_vanishingPointStart;
        if (direction == PATH_DIRECTION.LEFT)
            position.x -= m_vanishingPointShift;
        else if (direction == PATH_DIRECTION.RIGHT)
            position.x += m_vanishingPointShift;

        m_vanishingPoint.localPosition = position;
    }

    public void CreateStarObject(int star)
    {
        CreateRoadObject(m_starObjectName + star);
    }

    public void CreateCoinObject(int count)
    {
        for (int i = 0; i < count; i++)
            CreateRoadObject(m_coinObjectName);
    }

    public void CreateFinishObject()
    {
        m_finishObject = CreateRoadObject(m_finishObjectName);
    }

    public void FinishLinePassed()
    {
        if (m_finishObject == null)
            return;

        OnRoadObjectEnd(m_finishObject);
        m_finishObject = null;
    }

    public void CreateFriendObject(FriendInfo friendInfo)
    {
        CreateRoadObject(m_friendObjectName);
    }

    public void StartSkyAnimator()
    {
        m_skyAnimator.SetTrigger("Start");
    }

    public void FinishSkyAnimator()
    {
        m_skyAnimator.SetTrigger("Finish");
    }

    BackgroundObject CreateRoadObject(string prefabName)
    {
        GameObject obj = XCSingleton<XCObjectPool>.instance.CreateObject(prefabName, "BackgroundImage/");
        if (obj == null)
            return null;

        obj.transform.parent = SelfTransform;
        obj.transform.position = m_vanishingPoint.position;

        BackgroundObject roadObject = obj.GetComponent<BackgroundObject>();
        roadObject.Init(this, null, m_vanishingPoint, false, OnRoadObjectEnd);
        m_roadObjects.Add(roadObject);
        return roadObject;
    }

    void OnRoadObjectEnd(BackgroundObject roadObject)
    {
        if (!m_roadObjects.Remove(roadObject))
            return;

        XCSingleton<XCObjectPool>.instance.Destroy(roadObject.gameObject);
    }
}
