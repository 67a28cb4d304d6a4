/*
 * Keeps this GUI object placed on a clear-condition item from GameGUIManager, chosen by
 * originalIndex. Start looks up that item's Transform once, and Update then copies its world
 * position every frame, so originalIndex must be set before Start runs.
 */
using UnityEngine;
using MagneticPuzzle;

public class GUIFollowClearCondition : MonoBehaviour {

    #region Private Fields

    private Transform m_selfTransform = null;

    // 원본 인덱스
    public int originalIndex = 0;

    // 따라가는 원본 ClearCondition의 Transform
    private Transform m_originalTransform = null;
    #endregion

    #region Public Properties
    
    // Self Transform
    public Transform SelfTransform {
        get {
            if (m_selfTransform == null) {
				m_selfTransform = transform;
            }
            return m_selfTransform;
        }
    }
    
    #endregion Public Properties

	#region MonoBehaviour

	// Use this for initialization
	private void Start () {
        m_originalTransform = XCSingleton<GameGUIManager>.instance.GetGUIClearConditionItem(originalIndex).transform;
	}

	// Update is called once per frame
	private void Update () {
        // Only position is copied, so this object keeps its own rotation and scale.
        SelfTransform.position = m_originalTransform.position;
    }
	#endregion

	#region Public Methods

	#endregion Public Methods

	#region Events
	#endregion Events

}
