// Stand-in for the MiniJSON encoder (a global class): JsonEncode writes the Hashtables the save
// data builds (UserData, UserBoosterData, UserCharacterData, StageClearData) as JSON text, through
// System.Text.Json.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
    /// <summary>
    /// Hashtables become objects, other lists arrays, numbers, strings, bools and null as such.
    /// </summary>
    public static string JsonEncode(object json)
    {
        return JsonSerializer.Serialize(ToPlain(json));
    }

    private static object ToPlain(object value)
    {
        if (value is IDictionary)
        {
            var table = new System.Collections.Generic.Dictionary<string, object>();
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                table[entry.Key.ToString()] = ToPlain(entry.Value);
            }
            return table;
        }

        if (value is IEnumerable && !(value is string))
        {
            var list = new System.Collections.Generic.List<object>();
            foreach (object item in (IEnumerable)value)
            {
                list.Add(ToPlain(item));
            }
            return list;
        }

        return value;
    }
}
