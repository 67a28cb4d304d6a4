/*
 * A protobuf-net request that reports a batch of stage clears under one session key; each entry
 * gives stage, score, stars, time, turns and mix_special, and lists the boosters used and the
 * rewards given.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Stages cleared.
    [ProtoContract]
    public class StageClear : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<StageClearInfo> infos { get; } = new List<StageClearInfo>();

        [ProtoContract]
        public class StageClearInfo : Extensible
        {
            [ProtoMember(1)] public int stage_id { get; set; }
            [ProtoMember(2)] public int score { get; set; }
            [ProtoMember(3)] public int star { get; set; }
            [ProtoMember(4)] public long clear_time { get; set; }
            /// <summary>
            /// Boosters are plain int ids, while rewards reuse the shared c2s.Reward record.
            /// </summary>
            [ProtoMember(5)] public List<int> used_booster { get; } = new List<int>();
            [ProtoMember(6)] public List<Reward> rewards { get; } = new List<Reward>();
            [ProtoMember(7)] public int turn { get; set; }
            [ProtoMember(8)] public int mix_special { get; set; }
        }
    }
}
