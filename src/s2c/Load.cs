/*
 * The server's full answer to a load: an error code, the UserInfo record, and lists of boosters,
 * characters, stage clears, stage plays, star boxes and ports, several with a last-modified time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace s2c
{
    // Answer to c2s.Load: the player's whole data with each part's last change.
    [ProtoContract]
    public class Load : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
        [ProtoMember(2)] public UserInfo info { get; set; }
        [ProtoMember(3)] public long info_last_modified_time { get; set; }
        [ProtoMember(4)] public List<BoosterInfo> boosters { get; } = new List<BoosterInfo>();
        [ProtoMember(5)] public long boosters_last_modified_time { get; set; }
        [ProtoMember(6)] public List<CharacterInfo> characters { get; } = new List<CharacterInfo>();
        [ProtoMember(7)] public long characters_last_modified_time { get; set; }
        /// <summary>
        /// Fields 8 to 11 have no timestamps of their own; the only time that follows them is
        /// stage_last_modified_time, tag 12.
        /// </summary>
        [ProtoMember(8)] public List<StageClearInfo> stages { get; } = new List<StageClearInfo>();
        [ProtoMember(9)] public List<StagePlayInfo> stage_plays { get; } = new List<StagePlayInfo>();
        [ProtoMember(10)] public List<StarBoxInfo> starboxes { get; } = new List<StarBoxInfo>();
        [ProtoMember(11)] public List<PortInfo> ports { get; } = new List<PortInfo>();
        [ProtoMember(12)] public long stage_last_modified_time { get; set; }
    }
}
