using UnityEngine;


/// <summary>
/// Sends detector taps on to the EnvAnimationController, which plays the tapped object.
/// </summary>
public class EnvInteractiveController : MonoBehaviour {
   
	private EnvAnimationController envAnimationController;
	private bool _canClick=true;
	
	
	// Use this for initialization
	void Start () {
		
		initRef();
	}
	
	void initRef()
	{
		envAnimationController = GetComponent<EnvAnimationController>();
	}
	
	// clickedInteractiveBtn called in the InteractiveDetector
	public void clickedDetector(EnvDetectorType edt){
		
		
		
		
		// _canClick is never changed here, so this check always passes.
		if(_canClick){
			switch(edt){
			case EnvDetectorType.ladybug : envAnimationController.playAnimation("ladybug"); break;
			case EnvDetectorType.box : envAnimationController.playAnimation("box"); break;
			case EnvDetectorType.car : envAnimationController.playAnimation("car"); break;
			}
		}
	}	

} // last stroke bracket
