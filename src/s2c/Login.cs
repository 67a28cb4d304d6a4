using ProtoBuf;

namespace s2c
{
    // Answer to c2s.Login: the session.
    [ProtoContract]
    public class Login : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
        [ProtoMember(2)] public SessionInfo session { get; set; }
    }
}
