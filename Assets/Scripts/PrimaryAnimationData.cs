/*
 * Raw per-animation settings that initAnimation turns into PrimaryAnimationSource; animationLength
 * is not copied.
 */
using UnityEngine;

public class PrimaryAnimationData
{
	
	public string animationName;
	
	public bool needCompleteAnimation;
	
	public string audioName;
	
	public string primaryClip;
	
	public int animationLength;
	
	public BundledAnimationDataInfo[] bundledAnimationDataInfo;
	
}
