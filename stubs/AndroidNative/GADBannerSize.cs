// Stands in for GADBannerSize of the Android plug-in: the size of an AdMob banner.
public enum GADBannerSize
{
    SMART_BANNER,
}
