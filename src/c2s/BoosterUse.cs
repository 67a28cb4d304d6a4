/*
 * A protobuf-net request that reports a batch of booster uses under one session key; each nested
 * entry gives the booster id, the amount used and a use time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Boosters used.
    [ProtoContract]
    public class BoosterUse : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<BoosterUseInfo> infos { get; } = new List<BoosterUseInfo>();

        [ProtoContract]
        public class BoosterUseInfo : Extensible
        {
            [ProtoMember(1)] public int booster_id { get; set; }
            [ProtoMember(2)] public int amount { get; set; }
            [ProtoMember(3)] public long use_time { get; set; }
        }
    }
}
