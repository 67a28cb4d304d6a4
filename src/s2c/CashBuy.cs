using ProtoBuf;

namespace s2c
{
    // Answer to c2s.CashBuy: the essence held.
    [ProtoContract]
    public class CashBuy : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
        [ProtoMember(2)] public int cash_total { get; set; }
    }
}
