/*
 * Gives a 3D main-scene button its touch feedback and dispatch. On finger down it shrinks to
 * ScaleRatio of its starting scale over duringTime seconds, plays the click sound and at once
 * reports its MainSceneButton to the controller. On finger up or cancel it tweens back, so a scale
 * of 1 becomes 0.85 while pressed and returns to 1 on release.
 */
using UnityEngine;

public class MainSceneButtonDetector : GUI3D {
	
	public MainSceneButton mainSceneButton;
	public MainSceneButtonController mainSceneButtonController;

	private Vector3 _orgScale;
	public float ScaleRatio = 0.85f;
	public float duringTime = 0.5f;
	
	void Start () {		
		_orgScale = gameObject.transform.localScale;		
		// Replaces any inspector-assigned controller with the one found on the object tagged
		// mainSceneController.
		mainSceneButtonController =  GameObject.FindWithTag("mainSceneController").GetComponent<MainSceneButtonController>();
	}	
	void FingerBegin(){	
			beginAction();
	}	
	private void beginAction(){
		pressed();
		mainSceneButtonController.clickedButton(mainSceneButton);
		
	}
	void FingerMove(FingerTouch fingerTouch){
		
		movementAction(fingerTouch);
	}
	private void movementAction(FingerTouch fingerTouch){

	}
	void FingerEnd(FingerTouch fingerTouch){
		
		touchEndAction();
		
	}
	private void touchEndAction(){
		
		handsUp();
		
	}
	void FingerCancel(){
		
		touchCancelAction();
		
	}
	private void touchCancelAction(){
		handsUp();
		
	}
	
	private void pressed(){
		iTween.ScaleTo(gameObject,
		               	iTween.Hash("x", _orgScale.x*ScaleRatio, "y", _orgScale.y*ScaleRatio, "z", _orgScale.z*ScaleRatio, "time", duringTime)
		               );
		AudioController.PlayOneShot(AudioClipRef.btnClick);
	}
	
	private void handsUp(){
		
		// Stops a shrink tween that may still be running, so the two scale tweens do not compete.
		iTween.Stop(gameObject);
		
		iTween.ScaleTo(gameObject,
		               	iTween.Hash("x", _orgScale.x, "y", _orgScale.y, "z", _orgScale.z, "time", duringTime) 
		               );
		
	}	
	
}
