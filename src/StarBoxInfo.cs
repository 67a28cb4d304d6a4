using System;

/// <summary>
/// Whether the player has received one theme's star box, kept by StageClearData.
/// </summary>
[Serializable]
public class StarBoxInfo
{
    public string               StarBoxInternalName;
    private StarBoxData         m_starBoxData;
    public bool                 Received;

    public StarBoxInfo(string starBoxInternalName, bool received)
    {
        StarBoxInternalName = starBoxInternalName;
        Received            = received;
    }

    public StarBoxData StarBoxData
    {
        get
        {
            if (m_starBoxData == null)
            {
                m_starBoxData = DataManager.instance.StarBox.GetStarBoxData(StarBoxInternalName);
            }

            return m_starBoxData;
        }
    }
}
