// Stand-in for Google Mobile Ads' ad request. The game names it only as a parameter type of the
// ad client interfaces in src/GoogleMobileAds/Common; ads here load nothing.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
