using UnityEngine;

[System.Serializable]
public class BundledAnimationSource : System.IComparable
{
	public string bundledAnimationName;
	
	//just the object of the animation
	public GameObject bundledAnimationObject;

	
	//priority , allow chain(sequence) bundled animation
	public int order;
	
	//can be empty
	//animation name of the animated model , we can play by clip name
	public string clip;

	//object holding the particle emitters
	public GameObject particlesName;

	public int particlesType;
	
	//for sync with model animation , approximate
	public int particlesStartFrame;
	
	public int particlesEndFrame;
	
	public bool needHideObject;
	
	public bool useCallBack;
	
	/// <summary>
	/// Ascending by order. Casting a non-BundledAnimationSource gives null and throws.
	/// </summary>
	public int CompareTo(object obj) {
         return this.order - ( obj as BundledAnimationSource).order;
    }
	
}
