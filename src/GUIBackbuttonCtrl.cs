/*
 * Registers with the back-button manager while enabled and unregisters when disabled.
 * OnSendMessage forwards the configured function name to the target object through SendMessage.
 */
using UnityEngine;

public class GUIBackbuttonCtrl : MonoBehaviour
{
    public GameObject m_targetObject;
    public string m_targetFunction;
    private GameObject m_selfGameObject;

    public GameObject SelfGameObject
    {
        get
        {
            if (m_selfGameObject == null)
            {
                m_selfGameObject = gameObject;
            }
            return m_selfGameObject;
        }
    }

    void Awake()
    {

    }

    void OnEnable()
    {
        XCSingleton<BackButtonManager>.instance.AddObjectReceiver(this);
    }

    void OnDisable()
    {
        XCSingleton<BackButtonManager>.instance.RemoveObjectReceiver(this);
    }

    public void OnSendMessage()
    {
        // A target without a method of that name is ignored instead of raising an error.
        m_targetObject.SendMessage(m_targetFunction, SendMessageOptions.DontRequireReceiver);
    }
}
