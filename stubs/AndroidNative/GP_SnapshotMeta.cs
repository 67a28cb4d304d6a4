// Stands in for GP_SnapshotMeta of the Android plug-in: a saved game's title and played time.
public class GP_SnapshotMeta
{
    public GP_SnapshotMeta(string title, long totalPlayedTime)
    {
        Title = title;
        TotalPlayedTime = totalPlayedTime;
    }

    public string Title { get; private set; }
    public long TotalPlayedTime { get; private set; }
}
