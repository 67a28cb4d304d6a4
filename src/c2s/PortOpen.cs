/*
 * A protobuf-net request that reports a batch of opened ports under one session key; each entry
 * names the port, a price type with its parameter, and an open time.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Ports opened.
    [ProtoContract]
    public class PortOpen : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<PortOpenInfo> infos { get; } = new List<PortOpenInfo>();

        [ProtoContract]
        public class PortOpenInfo : Extensible
        {
            [ProtoMember(1)] public int port_id { get; set; }
            [ProtoMember(2)] public int price_type { get; set; }
            [ProtoMember(3)] public int price_param { get; set; }
            [ProtoMember(4)] public long open_time { get; set; }
        }
    }
}
