// Stands in for GP_Snapshot of the Android plug-in: a saved game's data and description.
public class GP_Snapshot
{
    public GP_Snapshot(byte[] bytes, GP_SnapshotMeta meta)
    {
        this.bytes = bytes;
        this.meta = meta;
    }

    public byte[] bytes { get; private set; }
    public GP_SnapshotMeta meta { get; private set; }
}
