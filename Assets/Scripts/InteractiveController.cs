/*
 * Turns a tapped body-part type into the matching reaction on the AnimationResolver. Body maps to
 * tummy, and any unlisted type does nothing.
 */
using UnityEngine;

public class InteractiveController : MonoBehaviour {

	private AnimationResolver animationResolver;
	
	public void Start () {
		// The resolver must sit on this same GameObject.
		animationResolver = this.GetComponent<AnimationResolver>();
	}
	
	// clickedInteractiveBtn called in the InteractiveDetector
	public void clickedInteractiveBtn(InteractiveType it){
		
		switch(it){
		case InteractiveType.Head : 
			animationResolver.head();
			break;
		case InteractiveType.LHand :		
			animationResolver.lHand();
			break;
		case InteractiveType.RHand : 
			animationResolver.rHand();
			break;
		case InteractiveType.LFoot : 
			animationResolver.lFoot();
			break;
		case InteractiveType.RFoot : 
			animationResolver.rFoot();
			break;
		case InteractiveType.Body : 
			animationResolver.tummy();
			break;
			
		}
	}
}
