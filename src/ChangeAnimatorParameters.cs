/*
 * Writes one configured animator parameter when its state is entered or exited, as chosen by
 * m_updateType; SetParameter picks the value field that matches m_parameterType.
 */
using UnityEngine;

public class ChangeAnimatorParameters : StateMachineBehaviour
{
    public UPDATE_TYPE m_updateType;
    public PARAMETER_TYPE m_parameterType;
    public string m_parameterName;
    public int m_intParam;
    public float m_floatParam;
    public bool m_boolParam;
    
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_updateType == UPDATE_TYPE.ENTER)
        {
            SetParameter(animator);
        }
    }
    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (m_updateType == UPDATE_TYPE.EXIT)
        {
            SetParameter(animator);
        }
    }

    /// <summary>
    /// Only the field matching m_parameterType is used. TRIGGER and TRIGGER_RESET take no value,
    /// and a type outside these five cases sets nothing. It can also be called directly with any
    /// animator.
    /// </summary>
    public void SetParameter(Animator animator)
    {
        switch (m_parameterType)
        {
        case PARAMETER_TYPE.INT:
            animator.SetInteger(m_parameterName, m_intParam);
            break;
        case PARAMETER_TYPE.FLOAT:
            animator.SetFloat(m_parameterName, m_floatParam);
            break;
        case PARAMETER_TYPE.BOOL:
            animator.SetBool(m_parameterName, m_boolParam);
            break;
        case PARAMETER_TYPE.TRIGGER:
            animator.SetTrigger(m_parameterName);
            break;
        case PARAMETER_TYPE.TRIGGER_RESET:
            animator.ResetTrigger(m_parameterName);
            break;
        }
    }
}
