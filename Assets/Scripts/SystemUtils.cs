/*
 * Gives the writable data folder, slash-ended so file names append directly.
 */
using UnityEngine;

public class SystemUtils {
	
	public static string DocumentDirectory () {
		return Application.persistentDataPath + "/";
	}
}
