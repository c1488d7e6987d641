using UnityEngine;
using System.Collections.Generic;

public class JsonSerializer {
	
	// Values as strings; null when the text is not a JSON object.
	public static Dictionary<string, string> ToDictionary (string text) {
		return new JSONObject(text).ToDictionary();
	}
}
