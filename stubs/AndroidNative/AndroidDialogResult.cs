// Stands in for AndroidDialogResult of the Android plug-in: how a dialog was closed.
public enum AndroidDialogResult
{
    CLOSED,
}
