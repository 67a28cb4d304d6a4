/*
 * Holds a named animator bool true while this state is active: it is set on entering the state and
 * cleared on exiting it.
 */
using UnityEngine;

public class AnimationMutex : StateMachineBehaviour
{
    public string m_parameterName;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool(m_parameterName, true);
    }
    
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool(m_parameterName, false);
    }
}
