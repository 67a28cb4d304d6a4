// Stands in for GP_SpanshotLoadResult of the Android plug-in (its spelling): the outcome of saving or loading a
// saved game, with the snapshot.
public class GP_SpanshotLoadResult : GooglePlayResult
{
    public GP_SpanshotLoadResult(GP_Snapshot snapshot, string message) : base(snapshot != null, message)
    {
        Snapshot = snapshot;
    }

    public GP_Snapshot Snapshot { get; private set; }
}
