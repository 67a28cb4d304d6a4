/*
 * A protobuf-net request that reports a batch of received star boxes under one session key; each
 * entry gives the box id, a time and a single c2s.Reward, not a list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace c2s
{
    // Star boxes received.
    [ProtoContract]
    public class StarBoxReceive : Extensible
    {
        [ProtoMember(1)] public string session_key { get; set; }
        [ProtoMember(2)] public List<StarBoxReceiveInfo> infos { get; } = new List<StarBoxReceiveInfo>();

        [ProtoContract]
        public class StarBoxReceiveInfo : Extensible
        {
            [ProtoMember(1)] public int starbox_id { get; set; }
            [ProtoMember(2)] public long receive_time { get; set; }
            [ProtoMember(3)] public Reward reward { get; set; }
        }
    }
}
