using UnityEngine;

/// <summary>
/// A button that acts when the finger is lifted within the error assist.
/// </summary>
public class GUI3D_Button : GUI3D {
	
	public void FingerEnd(FingerTouch fingerTouch){
		TouchEndAction();
	}
	
	public virtual void TouchEndAction(){
	}
	
}
