using ProtoBuf;

namespace c2s
{
    // Registers the country code.
    [ProtoContract]
    public class RegisterCountryCode : Extensible
    {
    }
}
