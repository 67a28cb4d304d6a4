// Stands in for AndroidNotificationManager of the Android plug-in: scheduled local notifications are recorded (no
// phone shows them) until cancelled.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    public List<AndroidNotificationBuilder> Scheduled = new List<AndroidNotificationBuilder>();

    public int ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        Scheduled.Add(builder);
        Debug.Log("Notification " + builder.Id + " in " + builder.Time + "s: " + builder.Title);
        return builder.Id;
    }

    public void CancelAllLocalNotifications()
    {
        Scheduled.Clear();
    }
}
