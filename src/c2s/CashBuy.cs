using ProtoBuf;

namespace c2s
{
    // A cash shop item bought with a store receipt.
    [ProtoContract]
    public class CashBuy : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public int shop_id { get; set; }
        [ProtoMember(3)] public string receipt { get; set; }
        [ProtoMember(4)] public int store_type { get; set; }
    }
}
