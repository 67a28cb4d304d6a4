using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Asks for the friends' progress by their social ids.
    [ProtoContract]
    public class LoadFriends : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<string> friend_usernames { get; } = new List<string>();
    }
}
