/*
 * Builds the name-to-PrimaryAnimationSource lookup that AnimationController reads. Start runs
 * three steps in order. initData takes the raw array from GameController, then initAnimation
 * converts each entry and resolves object and particle names through BundledAnimationsObject. Only
 * then does animationController.initAll run. That order matters: the event initAll raises makes
 * AnimationResolver play an idle clip, which reads this dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationDataSource : MonoBehaviour 
{
	public AnimationController animationController;
	
	public BundledAnimationsObject bundledAnimationObject;
	
	public PrimaryAnimationData[] primaryAnimationDatas;
	
	/// <summary>
	/// Keyed by animationName; Dictionary.Add throws on a repeated name, so each name may appear
	/// only once in the data.
	/// </summary>
	public Dictionary<string , PrimaryAnimationSource> primaryAnimationSource = new Dictionary<string , PrimaryAnimationSource>();
	
	public void Start()
	{
		initData();
		initAnimation();
		animationController.initAll();
	}
	
	public void initData()
	{
		AnimationData anidata = GameController.getAnimationData();
		primaryAnimationDatas = anidata.primaryAnimationData;
	}
	
	

	/// <summary>
	/// Init animation
	/// </summary>
	/// <example><remark>
	/// PimaryAnimation:[
	/// 			      BundledAnimation:{
	///                                    type,
	///                                    animation},
	///                 BundledAnimation:{
	///                                    type,
	///                                    animation}        
	///    ]
	/// </remark></example>
	public void initAnimation()
	{
		
		int lenA = primaryAnimationDatas.Length;
		
		for(int i=0;i<lenA;i++)
		{
			BundledAnimationSource tempAni;
			
			PrimaryAnimationSource temp = new PrimaryAnimationSource();
			
			PrimaryAnimationData pData = primaryAnimationDatas[i];

			
			string primaryKey = pData.animationName;
			temp.animationName = pData.animationName;
			
			// The audio name is copied only for a non-empty animation name; otherwise audioClip
			// keeps its default.
			if(pData.animationName != string.Empty)
			{
				temp.audioClip = pData.audioName;
			}
			
			
			temp.needCompleteAnimation = pData.needCompleteAnimation;
			temp.primaryAnimation = pData.primaryClip;
			
			int lenB =pData.bundledAnimationDataInfo.Length;
			temp.bundledAnimationSource = new BundledAnimationSource[lenB];
			for(int j=0;j<lenB;j++)
			{
				
				temp.bundledAnimationSource[j] = new BundledAnimationSource();
				
				tempAni = temp.bundledAnimationSource[j];
				
				BundledAnimationDataInfo BADInfo = pData.bundledAnimationDataInfo[j];
					
				
					tempAni.bundledAnimationName = BADInfo.bundledAnimationName;
					
					tempAni.clip = BADInfo.clip;
					tempAni.order = BADInfo.order;
					tempAni.needHideObject = BADInfo.needHideObject;
					tempAni.useCallBack = BADInfo.useCallBack;
						
					// "none" marks an entry without particles. particlesName then stays null, and
					// AnimationController treats the entry as an object animation.
					if(BADInfo.particlesName != "none")
					{
						string particlesK = BADInfo.particlesName;
						// getAnimationObj returns null for a name not in BundledAnimationsObject,
						// and that null is stored as is.
						tempAni.particlesName = bundledAnimationObject.getAnimationObj(particlesK);
						tempAni.particlesType = BADInfo.particlesType;
						tempAni.particlesStartFrame = BADInfo.particlesStartFrame;
						tempAni.particlesEndFrame = BADInfo.particlesEndFrame;	
					}
					
					
					
					// The object is looked up only when the bundle has a name; otherwise
					// bundledAnimationObject stays null.
					if(BADInfo.bundledAnimationName != string.Empty)
					{
						string bakeyname = BADInfo.ObjectName;
						tempAni.bundledAnimationObject = bundledAnimationObject.getAnimationObj(bakeyname);
						
					}
				
			}
			
			primaryAnimationSource.Add(primaryKey, temp);
			
			
		}
		
		
		
	}
	
}
