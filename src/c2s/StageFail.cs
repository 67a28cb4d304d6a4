/*
 * A protobuf-net request that reports a batch of failed stages under one session key; each entry
 * gives stage, time, an int reason, the turn count and the boosters used, but no score or reward.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Stages failed.
    [ProtoContract]
    public class StageFail : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<StageFailInfo> infos { get; } = new List<StageFailInfo>();

        [ProtoContract]
        public class StageFailInfo : Extensible
        {
            [ProtoMember(1)] public int stage_id { get; set; }
            [ProtoMember(2)] public long fail_time { get; set; }
            [ProtoMember(3)] public int reason { get; set; }
            [ProtoMember(4)] public int turn { get; set; }
            [ProtoMember(5)] public List<int> used_booster { get; } = new List<int>();
        }
    }
}
