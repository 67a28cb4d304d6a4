/*
 * A flat protobuf-net record of one stage attempt, named by the stage's internal name rather than
 * a numeric id, with clear flag, retry count, score, stars, cards and turns used.
 */
using ProtoBuf;

namespace c2s
{
    // A stage's play record (boosters as ';'-joined names).
    [ProtoContract]
    public class StageLog : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public string stage_internal_name { get; set; }
        [ProtoMember(3)] public bool is_cleared { get; set; }
        [ProtoMember(4)] public int retry { get; set; }
        [ProtoMember(5)] public int score { get; set; }
        [ProtoMember(6)] public int star_number { get; set; }
        [ProtoMember(7)] public int used_card { get; set; }
        [ProtoMember(8)] public int used_turn { get; set; }
        /// <summary>
        /// Both booster fields are single strings, not int lists as in StageClear.
        /// </summary>
        [ProtoMember(9)] public string in_game_booster { get; set; }
        [ProtoMember(10)] public string ready_booster { get; set; }
    }
}
