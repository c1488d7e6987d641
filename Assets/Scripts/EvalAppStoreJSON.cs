using UnityEngine;
using System.Text.Json;

[System.Serializable]
public class EvalAppStoreJSON : MonoBehaviour
{
    /// <summary>
    /// Returns the value of the key in the first result of an App Store lookup reply, or null.
    /// </summary>
    public static object evalAppStoreJson(string jsonText, string key)
    {
        JsonElement results = JsonDocument.Parse(jsonText).RootElement.GetProperty("results");
        JsonElement value;
        if (results.GetArrayLength() == 0 || !results[0].TryGetProperty(key, out value))
            return null;
        return value.ValueKind == JsonValueKind.Number ? (object)value.GetDouble() : value.ToString();
    }

    public static string getIconURL(string jsonText)
    {
        return (string)evalAppStoreJson(jsonText, "artworkUrl60");
    }

    /// <summary>
    /// The price of the looked-up app.
    /// </summary>
    public static float getPrice(string jsonText)
    {
        return System.Convert.ToSingle(evalAppStoreJson(jsonText, "price"));
    }

    public void Main()
    {
    }
}
