// Stands in for SA.Advertisement.Result of the Android plug-in: the outcome of a video ad request (no ad is ever
// served here, so it stands failed).
namespace SA.Advertisement
{
    public class Result : SA.Common.Models.Result
    {
        public Result(AdNetwork network) : base(false)
        {
            Network = network;
        }

        public AdNetwork Network { get; private set; }
    }
}
