using ProtoBuf;

namespace s2c
{
    // Answer to c2s.TreasureOpen (err 0 is OK).
    [ProtoContract]
    public class TreasureOpen : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
