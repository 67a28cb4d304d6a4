// Stands in for GoogleMobileAdBanner of the Android plug-in: an AdMob banner.
public interface GoogleMobileAdBanner
{
    int id { get; }
    bool ShowOnLoad { set; }
    void Show();
}
