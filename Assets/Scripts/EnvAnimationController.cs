using UnityEngine;



using System.Collections.Generic;



/// <summary>
/// Maps scene objects by name to their animation controllers so touch handlers can trigger them.
/// </summary>
public class EnvAnimationController : MonoBehaviour {
  
	public GameObject[] envObject; // envobject array of the scene
	public Dictionary<string, EnvObjectAnimationController> envObjectAnimationController = new Dictionary<string, EnvObjectAnimationController>(); //obtain name and animationcontroller of each envobject 	
		
	public void Start(){
		
		//return all the animatiobController of env object to envObjectAnimationController dictionary
		for(int i=0; i<envObject.Length; i++){		
			
			EnvObjectAnimationController envObjectAnim = envObject[i].GetComponent<EnvObjectAnimationController>(); // obtain child of each envObject 
			// Object names must be unique, because Add throws on a duplicate key.
			envObjectAnimationController.Add(envObject[i].name, envObjectAnim);
			
		}
	}
	
	// use in EnvInteractiveController for touchevent handler;
	public void playAnimation(string objName){
		
		// Throws if objName was not registered in Start.
		envObjectAnimationController[objName].activeAnimation();
	}
	
}
