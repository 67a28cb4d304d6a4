using ProtoBuf;

namespace c2s
{
    // Links the account to a social account.
    [ProtoContract]
    public class SocialLogin : Extensible
    {
        [ProtoMember(1)] public string new_username { get; set; }
        [ProtoMember(2)] public string old_username { get; set; }
    }
}
