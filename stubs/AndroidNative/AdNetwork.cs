// Stands in for SA.Advertisement.AdNetwork of the Android plug-in: the network an ad comes from.
namespace SA.Advertisement
{
    public enum AdNetwork
    {
        Admob,
    }
}
