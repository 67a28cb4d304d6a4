using ProtoBuf;

namespace s2c
{
    // Answer to c2s.CharacterLevelUp (err 0 is OK).
    [ProtoContract]
    public class CharacterLevelUp : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
