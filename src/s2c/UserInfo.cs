/*
 * The player's own values as the server sends them: gold, essence and hearts as longs; times of
 * the last heart update, treasure opening and daily reward; card mileage, equipped card and daily
 * reward index; and country code and push id strings.
 */
using ProtoBuf;

namespace s2c
{
    // The player's own values.
    [ProtoContract]
    public class UserInfo : Extensible
    {
        [ProtoMember(1)] public long gold { get; set; }
        [ProtoMember(2)] public long essence { get; set; }
        [ProtoMember(3)] public long heart { get; set; }
        [ProtoMember(4)] public long last_heart_update_time { get; set; }
        [ProtoMember(5)] public long last_treasure_open_time { get; set; }
        [ProtoMember(6)] public int card_mileage { get; set; }
        [ProtoMember(7)] public int equipped_card { get; set; }
        [ProtoMember(8)] public int last_daily_reward_index { get; set; }
        [ProtoMember(9)] public long last_daily_reward_time { get; set; }
        [ProtoMember(10)] public string country_code { get; set; }
        [ProtoMember(11)] public string push_id { get; set; }
    }
}
