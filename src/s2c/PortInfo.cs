using ProtoBuf;

namespace s2c
{
    // A port and whether it was passed (0 or 1).
    [ProtoContract]
    public class PortInfo : Extensible
    {
        [ProtoMember(1)] public int port_id { get; set; }
        [ProtoMember(2)] public int passed { get; set; }
    }
}
