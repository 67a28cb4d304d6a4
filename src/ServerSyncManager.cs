/*
 * Seamless singleton whose only behavior is the base Awake; every other method has an empty body,
 * so calling one has no effect.
 */
using UnityEngine;
using ZNet.Data;

public class ServerSyncManager : XCSingletonSeamless<ServerSyncManager>
{
    protected override void Awake()
    {
        base.Awake();
    }

    public void Clear()
    {
    }

    public void PacketErrorOccured(ProtoBuf.IExtensible message)
    {
    }

    public void SyncClient()
    {
    }

    public void SyncServer()
    {
    }

    public void LoadAll()
    {
        
    }

    public void SaveAll()
    {
        
    }

    public static void DeleteAll()
    {
    }
}
