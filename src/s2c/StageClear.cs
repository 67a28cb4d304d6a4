using ProtoBuf;

namespace s2c
{
    // Answer to c2s.StageClear (err 0 is OK).
    [ProtoContract]
    public class StageClear : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
