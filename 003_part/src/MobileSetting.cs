using UnityEngine;

public class MobileSetting : MonoBehaviour {
	
	void Awake() {

		// Locks the screen to portrait only; upside-down portrait and both landscapes are turned
		// off.
		iPhoneKeyboard.autorotateToPortrait = true;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
	
	}
} 
