using UnityEngine;

[System.Serializable]
public class PrimaryAnimationSource
{
	//Name
	
	public string animationName;
	
	//primary animation clip in the model's animation
	public string primaryAnimation;
	
	//for queue BA , or start , stop BA
	public bool needCompleteAnimation;
	
	public string audioClip;
	
	/// <summary>
	/// Never set from PrimaryAnimationData.animationLength, so it keeps 0.
	/// </summary>
	public int animationLength = 0;
	
	public BundledAnimationSource[] bundledAnimationSource;
}
