/*
 * Loads a scene by name, replacing the current level's objects.
 */
using UnityEngine;

public class LoadScene {
	
	public static void LoadLevel(string sceneName){
		Application.LoadLevel(sceneName);
	}
	
}
