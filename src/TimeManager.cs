/*
 * Reports time from the device's local clock: CurTime is now, InitTime is now minus the common
 * TreasureOpenSeconds, and CurUnixTime converts now through TimeUtil.
 */
using MagneticPuzzle;
using System;
using UnityEngine;

public class TimeManager : XCSingletonSeamless<TimeManager>
{
    public DateTime CurTime
    {
        get
        {
            return DateTime.Now;
        }
    }

    public DateTime InitTime
    {
        get
        {
            return CurTime.AddSeconds(-DataManager.instance.Common.TreasureOpenSeconds);
        }
    }

    public long CurUnixTime
    {
        get
        {
            return TimeUtil.DateTimeToUnixTimeStamp(CurTime);
        }
    }
}
