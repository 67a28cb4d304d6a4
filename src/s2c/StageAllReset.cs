using ProtoBuf;

namespace s2c
{
    // Answer to c2s.StageAllReset (err 0 is OK).
    [ProtoContract]
    public class StageAllReset : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
