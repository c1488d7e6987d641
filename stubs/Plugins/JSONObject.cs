// Stand-in of the JSONObject plugin: a flat JSON object read into a string dictionary through System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
	string text;

	public JSONObject(string text) { this.text = text; }

	public Dictionary<string, string> ToDictionary()
	{
		try {
			using (JsonDocument doc = JsonDocument.Parse(text)) {
				if (doc.RootElement.ValueKind != JsonValueKind.Object)
					return null;
				Dictionary<string, string> d = new Dictionary<string, string>();
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					d[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
				return d;
			}
		} catch (JsonException) {
			return null;
		}
	}
}
