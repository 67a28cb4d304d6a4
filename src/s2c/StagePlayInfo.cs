using ProtoBuf;

namespace s2c
{
    // How often a stage was played.
    [ProtoContract]
    public class StagePlayInfo : Extensible
    {
        [ProtoMember(1)] public int stage_id { get; set; }
        [ProtoMember(2)] public int play_count { get; set; }
    }
}
