// Stand-in for NGUI's UIButton: a tap (the OnClick message, as NGUI's camera sends it) runs its onClick list
// while it is enabled and no tutorial input block keeps it out.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    bool mIsEnabled = true;

    public virtual bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            mIsEnabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    void OnClick()
    {
        if (current != null || !isEnabled || EventDelegate.IsInputBlocked(gameObject)) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
            EventDelegate.NotifyExecuted(gameObject);
        }
        finally
        {
            current = null;
        }
    }
}
