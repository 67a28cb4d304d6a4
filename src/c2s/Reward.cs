using ProtoBuf;

namespace c2s
{
    // A reward given: its REWARD_TYPE and two parameters.
    [ProtoContract]
    public class Reward : Extensible
    {
        [ProtoMember(1)] public int type { get; set; }
        [ProtoMember(2)] public int param1 { get; set; }
        [ProtoMember(3)] public int param2 { get; set; }
    }
}
