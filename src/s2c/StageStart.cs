using ProtoBuf;

namespace s2c
{
    // Answer to c2s.StageStart (err 0 is OK).
    [ProtoContract]
    public class StageStart : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
