/*
 * Keeps one port's open time and passed flag, and prices the port by the time left until it
 * closes. The port's static data is looked up by name on first use and cached.
 */
using System;
using UnityEngine;

[Serializable]
public class PortInfo
{
    public string               PortName;
    private PortData            m_portData;
    public long                 OpenTime;
    public bool                 Passed;

    public PortInfo(string portName, long openTime, bool passed)
    {
        PortName    = portName;
        OpenTime    = openTime;
        Passed      = passed;
    }

    public PortData PortData
    {
        get
        {
            // A null lookup result is not cached, so the next access looks the port up again.
            if (m_portData == null)
            {
                m_portData  = DataManager.instance.Port.GetPortData(PortName);
            }

            return m_portData;
        }
    }

    public long RemainOpenTime
    {
        get
        {
            // The close time is OpenTime plus the port's OpenMinutes, in ticks, minus the current
            // game time.
            return new DateTime(OpenTime).AddMinutes(PortData.OpenMinutes).Ticks - XCSingleton<TimeManager>.instance.CurTime.Ticks;
        }
    }
    public int GetCashPrice()
    {
        int cashPrice  = GetGoldPrice();
        // The cash price is 6% of the gold price, rounded up: 20 gold gives ceil(1.2) = 2.
        return Mathf.CeilToInt(cashPrice * 0.06f);
    }

    public int GetGoldPrice()
    {
        // Remaining minutes round up, so 90 seconds left is billed as 2 minutes.
        int remainMinutes = Mathf.CeilToInt((float)new TimeSpan(RemainOpenTime).TotalMinutes);

        return Mathf.CeilToInt(DataManager.instance.Common.PortPriceGold * remainMinutes);
    }
}
