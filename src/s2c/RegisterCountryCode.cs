using ProtoBuf;

namespace s2c
{
    // Answer to c2s.RegisterCountryCode (err 0 is OK).
    [ProtoContract]
    public class RegisterCountryCode : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
