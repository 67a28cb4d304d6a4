// Stand-in for NGUI's UIToggle: keeps whether it is checked.
public class UIToggle : UIWidgetContainer
{
    public bool startsActive;

    bool mIsActive;
    bool mSet;

    public bool value
    {
        get { return mSet ? mIsActive : startsActive; }
        set { Set(value); }
    }

    public void Set(bool state)
    {
        mSet = true;
        mIsActive = state;
    }
}
