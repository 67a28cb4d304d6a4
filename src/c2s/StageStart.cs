/*
 * The outer message has no members of its own; only the nested record is defined, and it holds the
 * stage id, start time, boosters used and play gold.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // A stage started (only its info is used, locally).
    [ProtoContract]
    public class StageStart : Extensible
    {
        [ProtoContract]
        public class StageStartInfo : Extensible
        {
            [ProtoMember(1)] public int stage_id { get; set; }
            [ProtoMember(2)] public long start_time { get; set; }
            [ProtoMember(3)] public List<int> used_booster { get; } = new List<int>();
            [ProtoMember(4)] public int play_gold { get; set; }
        }
    }
}
