/*
 * Turns the parsed sound table into SoundDataInfo entries, one for each row that has a sound name,
 * keeping the table's order.
 */
using System.Collections;
using System.Collections.Generic;
using MagneticPuzzle;

/// <summary>
/// SoundDataInfo.txt 를 읽은 목록: { "SoundDataInfoes": [ { "SoundName", "IsLoop", "Volume", "Pitch", "Priority" }, ... ] }
/// </summary>
public class SoundDataInfoPackage
{
    public List<SoundDataInfo> SoundDataInfoes = new List<SoundDataInfo>();

    public SoundDataInfoPackage(Hashtable data)
    {
        ArrayList list = data != null ? data["SoundDataInfoes"] as ArrayList : null;
        // A null table, or one without the list, leaves SoundDataInfoes empty rather than failing.
        if (list == null)
            return;

        foreach (object item in list)
        {
            Hashtable row = item as Hashtable;
            // Rows that are not tables or lack a name are skipped.
            if (row == null || string.IsNullOrEmpty(row["SoundName"] as string))
                continue;

            // The second arguments are the defaults ParseUtil is given: not looping, volume 1,
            // pitch 1, priority 0.
            SoundDataInfoes.Add(new SoundDataInfo(row["SoundName"] as string,
                ParseUtil.ConvertBool(row["IsLoop"], false),
                ParseUtil.ConvertFloat(row["Volume"], 1f),
                ParseUtil.ConvertFloat(row["Pitch"], 1f),
                ParseUtil.ConvertInt(row["Priority"], 0)));
        }
    }
}
