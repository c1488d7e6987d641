using UnityEngine;

/// <summary>
/// Touch receiver for scene objects that forwards a begin touch to the interactive controller.
/// </summary>
public class EnvInteractiveDetector : GUI3D {

	public EnvDetectorType envDetectorType;	
	public EnvInteractiveController envInteractiveController;
	
    void Start () {
		
	}
	
	// This event is called when the person other than by pet press the trigger/button/object etc.
	void FingerBegin (FingerTouch fingerTouch){
		
		beginAction(fingerTouch);		
    }
	
	void beginAction(FingerTouch fingerTouch)
	{
		// The controller is set in the inspector, and with none assigned a touch is ignored.
		if(envInteractiveController!=null){
			envInteractiveController.clickedDetector(envDetectorType);
		}
	}
	
 	// This event is called when the person other than by pet keep pressing
    // button within the error asist of 30pixel(defualt) whole times
    void FingerMove (FingerTouch fingerTouch){
		
		movementAction(fingerTouch);
    
	}	
	void movementAction(FingerTouch fingerTouch){
		
	}
	
	// This event is called when the person other than by pet is about to release form the press down withiin the error asist of 30pixel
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
