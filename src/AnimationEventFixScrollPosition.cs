/*
 * Gives animation events a FixScrollPosition receiver, with a scroll view set in the inspector.
 */
using UnityEngine;

public class AnimationEventFixScrollPosition : MonoBehaviour
{
    public UIScrollView m_uiScrollView;

    public AnimationEventFixScrollPosition()
    {
    }

    public void FixScrollPosition(AnimationEvent animEvent)
    {
    }
}
