// Stand-in for Google Mobile Ads' banner size. The game names it only as a parameter type of the
// ad client interfaces in src/GoogleMobileAds/Common.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }
}
