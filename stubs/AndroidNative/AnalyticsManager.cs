// Stands in for SA.Analytics.Google.Manager of the Android plug-in (Google Analytics): records that tracking
// started and hands out a Client that records hits; nothing is sent.
namespace SA.Analytics.Google
{
    public static class Manager
    {
        private static Client s_client = new Client();

        static Manager()
        {
            UnityEngine.Player.ResetStatics += () => { s_client = new Client(); IsTracking = false; };
        }

        public static bool IsTracking { get; private set; }

        public static Client Client { get { return s_client; } }

        public static void StartTracking()
        {
            IsTracking = true;
        }
    }
}
