using UnityEngine;

public class InteractiveDetector : GUI3D {

	public InteractiveType interactiveType;	
	public InteractiveController interactiveController;
	
    void Start () {
		init();
	}
	
	void init () {
		// Needs an object tagged "mainSceneController" with an InteractiveController attached, or
		// this throws.
		interactiveController = GameObject.FindWithTag("mainSceneController").GetComponent<InteractiveController>();
	}
	
	// This event is called when the touch is first recognized
    void FingerBegin (FingerTouch fingerTouch){
		
		ClickButton();
		
    }
	
	private void ClickButton()
	{
		interactiveController.clickedInteractiveBtn(interactiveType);
	}
	
	
	
	
	
	// This event is called when the touch is about to release within the error asist of 30pixel
    void FingerEnd (FingerTouch fingerTouch){
		
		touchEndAction();
		
    }
	
	void touchEndAction(){
		
	}
	
    // This event is called when the touch escaped from the error asist.     
    void FingerCancel () {
        // Both branches are empty, so a cancel has no effect.
        if (!Application.isEditor) {

        }
    }
}
