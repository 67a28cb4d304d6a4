// Stands in for the AdMob banner the Android plug-in creates: no ad loads into it, so it never shows.
internal class AN_AdBanner : GoogleMobileAdBanner
{
    public AN_AdBanner(int id)
    {
        this.id = id;
    }

    public int id { get; private set; }
    public bool ShowOnLoad { get; set; }

    public void Show()
    {
    }
}
