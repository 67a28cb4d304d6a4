/*
 * A protobuf request that reports booster purchases under the player's session key.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Boosters bought.
    [ProtoContract]
    public class BoosterBuy : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        /// <summary>
        /// The list has no setter and starts empty, so callers add entries to it instead of
        /// assigning a new list.
        /// </summary>
        [ProtoMember(2)] public List<BoosterBuyInfo> infos { get; } = new List<BoosterBuyInfo>();

        [ProtoContract]
        public class BoosterBuyInfo : Extensible
        {
            [ProtoMember(1)] public int booster_id { get; set; }
            [ProtoMember(2)] public int amount { get; set; }
            [ProtoMember(3)] public long buy_time { get; set; }
            [ProtoMember(4)] public int price_type { get; set; }
            [ProtoMember(5)] public int price_param { get; set; }
        }
    }
}
