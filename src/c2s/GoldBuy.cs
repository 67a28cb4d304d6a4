using ProtoBuf;

namespace c2s
{
    // A gold shop item bought.
    [ProtoContract]
    public class GoldBuy : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public int shop_id { get; set; }
    }
}
