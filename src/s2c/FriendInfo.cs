/*
 * One friend as s2c.LoadFriends returns it: username, equipped card id and a list of
 * s2c.StageClearInfo records.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace s2c
{
    // A friend's card and stage clears.
    [ProtoContract]
    public class FriendInfo : Extensible
    {
        [ProtoMember(1)] public string username { get; set; }
        [ProtoMember(2)] public int equipped_card { get; set; }
        [ProtoMember(3)] public List<StageClearInfo> stage { get; } = new List<StageClearInfo>();
    }
}
