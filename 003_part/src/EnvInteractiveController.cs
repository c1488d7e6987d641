using UnityEngine;


/// <summary>
/// Sends detector taps on to per-type handling; every case currently does nothing.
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
		//EnvAnimationController empty
	}
	
	// clickedInteractiveBtn called in the InteractiveDetector
	public void clickedDetector(EnvDetectorType edt){
		
		
		
		
		// _canClick is never changed here, so this check always passes.
		if(_canClick){
			switch(edt){
			case EnvDetectorType.ladybug : break;
			case EnvDetectorType.box : break;
			case EnvDetectorType.car : break;
			}
		}
	}	

} // last stroke bracket
