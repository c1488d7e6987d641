using UnityEngine;

public class TextUtils {
	
	// Breaks at spaces so no line is longer than maxLineLength; a longer word stays whole on its own line.
	public static string WordWrap (string text, int maxLineLength) {
		string result = string.Empty;
		string line = string.Empty;
		foreach(string word in text.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)){
			if(line.Length > 0 && line.Length + 1 + word.Length > maxLineLength){
				result += line + "\n";
				line = word;
			}else{
				line = line.Length > 0 ? line + " " + word : word;
			}
		}
		return result + line;
	}
}
