/*
 * A protobuf-net request that reports a batch of level-ups under one session key; each entry gives
 * the character, the level reached, the gold and cards spent, and a time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Characters levelled up.
    [ProtoContract]
    public class CharacterLevelUp : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<CharacterLevelUpInfo> infos { get; } = new List<CharacterLevelUpInfo>();

        [ProtoContract]
        public class CharacterLevelUpInfo : Extensible
        {
            [ProtoMember(1)] public int char_id { get; set; }
            [ProtoMember(2)] public int new_level { get; set; }
            [ProtoMember(3)] public int used_gold { get; set; }
            [ProtoMember(4)] public int used_card { get; set; }
            [ProtoMember(5)] public long levelup_time { get; set; }
        }
    }
}
