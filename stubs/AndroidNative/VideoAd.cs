// Stands in for SA.Advertisement.VideoAd of the Android plug-in: no video ad loads, so Load and Show answer failed.
using System;

namespace SA.Advertisement
{
    public static class VideoAd
    {
        public static bool IsReady { get { return false; } }

        public static void Load(Action<Result> callback)
        {
            callback(new Result(AdNetwork.Admob));
        }

        public static void Show(Action<Result> callback)
        {
            callback(new Result(AdNetwork.Admob));
        }
    }
}
