using ProtoBuf;

namespace s2c
{
    // Answer to c2s.SocialLogin: state 1 a new account, 2 an existing one.
    [ProtoContract]
    public class SocialLogin : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
        [ProtoMember(2)] public int state { get; set; }
    }
}
