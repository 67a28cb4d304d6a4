/*
 * A protobuf-net request that reports a batch of opened treasure boxes under one session key; each
 * entry gives the box, a price type with its parameter, an open time and a list of c2s.Reward
 * records.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Treasure boxes opened.
    [ProtoContract]
    public class TreasureOpen : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<TreasureOpenInfo> infos { get; } = new List<TreasureOpenInfo>();

        [ProtoContract]
        public class TreasureOpenInfo : Extensible
        {
            [ProtoMember(1)] public int box_id { get; set; }
            [ProtoMember(2)] public int price_type { get; set; }
            [ProtoMember(3)] public int price_param { get; set; }
            [ProtoMember(4)] public long open_time { get; set; }
            [ProtoMember(5)] public List<Reward> rewards { get; } = new List<Reward>();
        }
    }
}
