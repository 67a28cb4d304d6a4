using ProtoBuf;

namespace s2c
{
    // Answer to c2s.BoosterUse (err 0 is OK).
    [ProtoContract]
    public class BoosterUse : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
