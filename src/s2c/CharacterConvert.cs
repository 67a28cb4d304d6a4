using ProtoBuf;

namespace s2c
{
    // Answer to c2s.CharacterConvert (err 0 is OK).
    [ProtoContract]
    public class CharacterConvert : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
