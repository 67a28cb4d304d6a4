using ProtoBuf;

namespace c2s
{
    // Resets every stage.
    [ProtoContract]
    public class StageAllReset : Extensible
    {
    }
}
