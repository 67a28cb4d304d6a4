using ProtoBuf;

namespace s2c
{
    // A session: its key and how many seconds it lasts.
    [ProtoContract]
    public class SessionInfo : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public long expire { get; set; }
    }
}
