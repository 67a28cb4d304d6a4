/*
 * Opens the daily reward panel and advances the player's reward day by one, wrapping from 7 back
 * to 1. It stores the new day in the user data, fills one list item per daily entry and claims the
 * reward for the current day. It then records a first-time analytics event, shows the panel with
 * its open animation and, when push notifications are on, schedules a local notification for a day
 * later.
 */
using def;
using SA.Common.Pattern;
using UnityEngine;

public class GUIDailyRewardPanel : MonoBehaviour {
    public GUIDailyRewardListItem[] m_guiDailyRewardListItem;

    public GUIDailyRewardPanel() {
    }

    public void OpenDailyReward() {
        // Example: a stored index of 3 becomes day 4, and a stored 7 becomes 8, which the check
        // below turns back into 1.
        int lastDailyRewardIndex = XCSingleton<UserDataManager>.instance.UserData.LastDailyRewardIndex + 1;

        if (lastDailyRewardIndex > 7) {
            lastDailyRewardIndex = 1;
        }

        // The new day is written before the list is built, so opening the panel again moves on by
        // another day.
        XCSingleton<UserDataManager>.instance.UserData.LastDailyRewardIndex = lastDailyRewardIndex;

        int i = 0;
        // Items are matched to daily entries by position, so m_guiDailyRewardListItem needs at
        // least as many entries as GetDailyList returns.
        foreach (DailyData dailyData in DataManager.instance.DailyData.GetDailyList()) {
            bool skipped = false;

            // For day 4, items 0 to 3 get the skipped flag and items 4 and up do not.
            if (i < lastDailyRewardIndex) {
                skipped = true;
            }

            m_guiDailyRewardListItem[i].InitListItem(dailyData, skipped);

            // Only the item whose one-based position equals the current day claims its reward: for
            // day 4 that is item 3.
            if ((i + 1) == lastDailyRewardIndex) {
                m_guiDailyRewardListItem[i].GetReward();
            }

            i++;
        }

        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Daily Gift");

        this.gameObject.SetActive(true);
        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);

        // A missing key reads as 1, so notifications are scheduled unless the setting was saved as
        // something other than 1.
        if (PlayerPrefs.GetInt("push_notification_enabled", 1) == 1) {
            // The last argument is 60*60*24 = 86400, the number of seconds in a day.
            AndroidNotificationBuilder nb = new AndroidNotificationBuilder(SA.Common.Util.IdFactory.NextId, DataManager.instance.String.Get("push_daily_title"), DataManager.instance.String.Get("push_daily_description"), 60 * 60 * 24);
            nb.SetIconName("local_push");
            Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(nb);
        }
    }

    public void ClosePanel() {
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
    }
}
