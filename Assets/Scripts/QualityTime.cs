/*
 * Defines a component whose OnPreRender camera callback has an empty body.
 */
using UnityEngine;

public class QualityTime : MonoBehaviour {
	
	
	void OnPreRender(){
	}
	
 
}
