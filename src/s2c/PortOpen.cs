using ProtoBuf;

namespace s2c
{
    // Answer to c2s.PortOpen (err 0 is OK).
    [ProtoContract]
    public class PortOpen : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
