/*
 * The server's answer to a friends load: an error code and one FriendInfo for each friend
 * returned.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace s2c
{
    // Answer to c2s.LoadFriends.
    [ProtoContract]
    public class LoadFriends : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
        [ProtoMember(2)] public List<FriendInfo> friends { get; } = new List<FriendInfo>();
    }
}
