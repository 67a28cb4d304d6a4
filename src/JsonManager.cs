using System.Collections;
using System.Text.Json;

/// <summary>
/// Reads JSON text into the forms the data classes walk: objects become Hashtable, arrays
/// ArrayList, numbers double, true/false bool, null null.
/// </summary>
public static class JsonManager
{
    /// <summary>
    /// Returns null when the text is empty, not JSON, or not a JSON object at the top.
    /// </summary>
    public static Hashtable ReadJsonString(string jsonString)
    {
        if (string.IsNullOrEmpty(jsonString))
        {
            return null;
        }

        try
        {
            using (JsonDocument document = JsonDocument.Parse(jsonString, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                return ReadValue(document.RootElement) as Hashtable;
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object ReadValue(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    table[property.Name] = ReadValue(property.Value);
                }
                return table;
            case JsonValueKind.Array:
                ArrayList array = new ArrayList();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    array.Add(ReadValue(item));
                }
                return array;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
