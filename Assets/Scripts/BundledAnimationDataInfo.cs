/*
 * Raw per-bundle settings that AnimationDataSource.initAnimation copies, resolving ObjectName and
 * particlesName to GameObjects.
 */
using UnityEngine;


public class BundledAnimationDataInfo
{
	
	public string bundledAnimationName;
	
	public string ObjectName;
	
	public int order;
	
	public string clip;

	public string particlesName;

	public int particlesType;
	
	public int particlesStartFrame;

	public int particlesEndFrame;

	public bool needHideObject;
	
	public bool useCallBack;

}
