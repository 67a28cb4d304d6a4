using System.Collections.Generic;

/// <summary>
/// Gives each protocol message type its id for the packet handler tables. A c2s request and the s2c
/// reply of the same name share one id, so a reply finds the handler of its request.
/// </summary>
public class ProtocolManager
{
    private Dictionary<string, uint> m_messageIDs = new Dictionary<string, uint>();

    public uint GetMessageID(System.Type type)
    {
        // the name without its namespace (c2s/s2c); a nested type keeps its outer type's name
        string name = type.FullName.Substring(type.Namespace.Length + 1);

        uint id;
        if (!m_messageIDs.TryGetValue(name, out id))
        {
            id = (uint)m_messageIDs.Count + 1;
            m_messageIDs.Add(name, id);
        }
        return id;
    }
}
