/*
 * One held character as the server sends it: id, num, level and exp, all as ints.
 */
using ProtoBuf;

namespace s2c
{
    // A character card the player holds.
    [ProtoContract]
    public class CharacterInfo : Extensible
    {
        [ProtoMember(1)] public int char_id { get; set; }
        [ProtoMember(2)] public int num { get; set; }
        [ProtoMember(3)] public int level { get; set; }
        [ProtoMember(4)] public int exp { get; set; }
    }
}
