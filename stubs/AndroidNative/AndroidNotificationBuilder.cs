// Stands in for AndroidNotificationBuilder of the Android plug-in: a local notification to schedule.
public class AndroidNotificationBuilder
{
    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        Id = id;
        Title = title;
        Message = message;
        Time = time;
    }

    public int Id { get; private set; }
    public string Title { get; private set; }
    public string Message { get; private set; }
    public int Time { get; private set; }
    public string IconName { get; private set; }

    public void SetIconName(string icon)
    {
        IconName = icon;
    }
}
