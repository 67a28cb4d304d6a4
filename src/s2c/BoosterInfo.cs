/*
 * One held booster as the server sends it: id, count and last update time.
 */
using ProtoBuf;

namespace s2c
{
    // A booster the player holds.
    [ProtoContract]
    public class BoosterInfo : Extensible
    {
        [ProtoMember(1)] public int booster_id { get; set; }
        [ProtoMember(2)] public int count { get; set; }
        [ProtoMember(3)] public long last_update_time { get; set; }
    }
}
