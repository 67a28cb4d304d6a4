using ProtoBuf;

namespace s2c
{
    // Answer to c2s.StarBoxReceive (err 0 is OK).
    [ProtoContract]
    public class StarBoxReceive : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
