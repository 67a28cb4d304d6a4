/*
 * One stage's stored clear as the server sends it: stage id, score, stars and a play count.
 */
using ProtoBuf;

namespace s2c
{
    // A stage's best clear.
    [ProtoContract]
    public class StageClearInfo : Extensible
    {
        [ProtoMember(1)] public int stage_id { get; set; }
        [ProtoMember(2)] public int score { get; set; }
        [ProtoMember(3)] public int star { get; set; }
        [ProtoMember(4)] public int play_count { get; set; }
    }
}
