/*
 * A protobuf-net request that reports a batch of card-to-mileage conversions under one session
 * key; each entry names the character, the cards spent, the mileage gained and a conversion time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Character cards converted to mileage.
    [ProtoContract]
    public class CharacterConvert : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<CharacterConvertInfo> infos { get; } = new List<CharacterConvertInfo>();

        [ProtoContract]
        public class CharacterConvertInfo : Extensible
        {
            [ProtoMember(1)] public int char_id { get; set; }
            [ProtoMember(2)] public int used_card { get; set; }
            [ProtoMember(3)] public int add_mileage { get; set; }
            [ProtoMember(4)] public long convert_time { get; set; }
        }
    }
}
