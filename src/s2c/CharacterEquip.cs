using ProtoBuf;

namespace s2c
{
    // Answer to c2s.CharacterEquip (err 0 is OK).
    [ProtoContract]
    public class CharacterEquip : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
