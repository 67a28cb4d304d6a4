// Stands in for SA.Analytics.Google.Client of the Android plug-in: records the hits it gets and sends nothing.
using System.Collections.Generic;

namespace SA.Analytics.Google
{
    public class Client
    {
        public List<string> ScreenHits = new List<string>();

        public void SendScreenHit(string screenName)
        {
            ScreenHits.Add(screenName);
        }
    }
}
