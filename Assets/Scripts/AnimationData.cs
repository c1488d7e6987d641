/*
 * Wrapper for the PrimaryAnimationData array that GameController.getAnimationData returns.
 */
using UnityEngine;


public class AnimationData
{
	public PrimaryAnimationData[] primaryAnimationData;
	
	

}
