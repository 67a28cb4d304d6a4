/*
 * A protobuf-net sign-in request with name and password, plus a state enum whose only member is 1.
 */
using ProtoBuf;

namespace c2s
{
    // Signs in with the account name.
    [ProtoContract]
    public class Login : Extensible
    {
        [ProtoMember(1)] public string username { get; set; }
        [ProtoMember(2)] public string password { get; set; }

        public enum LoginState
        {
            NEW_USER = 1,
        }
    }
}
