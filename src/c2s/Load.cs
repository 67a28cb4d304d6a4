using ProtoBuf;

namespace c2s
{
    // Asks for the player's whole data.
    [ProtoContract]
    public class Load : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
    }
}
