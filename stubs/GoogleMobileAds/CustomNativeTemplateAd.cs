// Stand-in for Google Mobile Ads' custom native ad. The game names it only as the type of
// CustomNativeEventArgs.nativeAd (src/GoogleMobileAds/Api).
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
