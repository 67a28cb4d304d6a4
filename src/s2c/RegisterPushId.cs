using ProtoBuf;

namespace s2c
{
    // Answer to c2s.RegisterPushId (err 0 is OK).
    [ProtoContract]
    public class RegisterPushId : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
