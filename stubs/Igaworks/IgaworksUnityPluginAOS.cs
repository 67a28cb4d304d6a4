// Stands in for IGAWorks' Android plug-in (IgaworksUnityAOS.IgaworksUnityPluginAOS with its Common and Adbrix parts):
// records the calls and events it gets, in order, and sends nothing.
using System.Collections.Generic;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static List<string> Recorded = new List<string>();

        static IgaworksUnityPluginAOS()
        {
            UnityEngine.Player.ResetStatics += Recorded.Clear;
        }

        public static void InitPlugin()
        {
            Recorded.Add("InitPlugin");
        }

        public class Common
        {
            public static void startApplication() { Recorded.Add("startApplication"); }
            public static void startSession() { Recorded.Add("startSession"); }
            public static void endSession() { Recorded.Add("endSession"); }
            public static void setUserId(string userId) { Recorded.Add("setUserId " + userId); }
        }

        public class Adbrix
        {
            public static void retention(string activityName) { Recorded.Add("retention " + activityName); }
            public static void firstTimeExperience(string activityName) { Recorded.Add("firstTimeExperience " + activityName); }
            public static void buy(string activityName) { Recorded.Add("buy " + activityName); }
        }
    }
}
