using ProtoBuf;

namespace s2c
{
    // A star box and whether it was received (0 or 1).
    [ProtoContract]
    public class StarBoxInfo : Extensible
    {
        [ProtoMember(1)] public int starbox_id { get; set; }
        [ProtoMember(2)] public int received { get; set; }
    }
}
