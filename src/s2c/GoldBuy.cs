using ProtoBuf;

namespace s2c
{
    // Answer to c2s.GoldBuy: the essence and gold held.
    [ProtoContract]
    public class GoldBuy : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
        [ProtoMember(2)] public int cash_total { get; set; }
        [ProtoMember(3)] public int gold_total { get; set; }
    }
}
