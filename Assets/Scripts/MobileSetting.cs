using UnityEngine;

public class MobileSetting : MonoBehaviour {
	
	void Awake() {

		// Locks the screen to portrait only; the on-screen keyboard turns to portrait only as well.
		Screen.orientation = ScreenOrientation.Portrait;
		iPhoneKeyboard.autorotateToPortrait = true;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
	
	}
} 
