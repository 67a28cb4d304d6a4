/*
 * A protobuf-net request that reports a batch of equip events under one session key; each entry
 * carries only the character id and an equip time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Characters equipped.
    [ProtoContract]
    public class CharacterEquip : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<CharacterEquipInfo> infos { get; } = new List<CharacterEquipInfo>();

        [ProtoContract]
        public class CharacterEquipInfo : Extensible
        {
            [ProtoMember(1)] public int char_id { get; set; }
            [ProtoMember(2)] public long equip_time { get; set; }
        }
    }
}
