using ProtoBuf;

namespace s2c
{
    // Answer to c2s.BoosterBuy (err 0 is OK).
    [ProtoContract]
    public class BoosterBuy : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
