using ProtoBuf;

namespace s2c
{
    // Answer to c2s.StageFail (err 0 is OK).
    [ProtoContract]
    public class StageFail : Extensible
    {
        [ProtoMember(1)] public int err { get; set; }
    }
}
