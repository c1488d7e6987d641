/*
 * Indexes the assigned animationObj GameObjects by name in Awake; getAnimationObj returns the
 * matching object, or null for an unknown name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BundledAnimationsObject : MonoBehaviour
{
	public GameObject[] animationObj;
	
	//Hashtable of AnimationObject
	public Dictionary<string , GameObject> AnimationObjRef = new Dictionary<string, GameObject>();

	
	// Use this for initialization
	public void Awake ()
	{
		int len = animationObj.Length;
		
		for(int i=0;i<len;i++)
		{
			// Keys are GameObject names, which data names must match exactly; a repeated name
			// makes Add throw.
			AnimationObjRef.Add(animationObj[i].name, animationObj[i]);
		}
		
	}
	
	
	public GameObject getAnimationObj(string objName)
	{
		GameObject obj= null;
		
		if(AnimationObjRef.ContainsKey(objName))
		{
			obj = AnimationObjRef[objName];
		}
		
		return obj;
	}
	

	

}
