using System;

/// <summary>
/// Unix time stamps (whole seconds since 1970-01-01 UTC) of the device's local clock, as the
/// packets carry them.
/// </summary>
public static class TimeUtil
{
    private static readonly DateTime s_unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// A time of unspecified kind (such as new DateTime(ticks)) is taken as local time.
    /// </summary>
    public static long DateTimeToUnixTimeStamp(DateTime dateTime)
    {
        return (long)Math.Floor((dateTime.ToUniversalTime() - s_unixEpoch).TotalSeconds);
    }

    /// <summary>
    /// Gives local time, to compare with TimeManager.CurTime.
    /// </summary>
    public static DateTime UnixTimeStampToDateTime(long unixTimeStamp)
    {
        return s_unixEpoch.AddSeconds(unixTimeStamp).ToLocalTime();
    }
}
