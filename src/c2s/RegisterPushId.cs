using ProtoBuf;

namespace c2s
{
    // Registers the push id.
    [ProtoContract]
    public class RegisterPushId : Extensible
    {
    }
}
