// Stands in for GPConnectionState of the Android plug-in: the state of the Google Play connection.
public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED,
}
