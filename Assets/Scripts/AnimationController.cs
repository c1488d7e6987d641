/*
 * Drives the legacy Animation component on this GameObject. playAnimation looks the clip up in
 * animationDataSource, plays its audio, and either cross-fades now or queues behind the previous
 * clip. It also stops the previous clip's bundled objects and starts the new clip's bundled
 * objects or particle coroutines. Each Update first reports tracked clips that have stopped,
 * raising Animation_End, then moves newly started clips from pendingToPlayClips into
 * currentPlayingClips. All state changes go through ChangeAnimationState, which broadcasts
 * Animation_States. initAll clears the lists and state and raises AnimationControllerInit;
 * AnimationDataSource.Start calls it after building the lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationController : MonoBehaviour
{
	
	/// <summary>
	/// Clips seen playing on the Animation component; each is removed, and reported through
	/// Animation_End, on the first Update that finds it stopped.
	/// </summary>
	public List<string> currentPlayingClips;
	
	/// <summary>
	/// Clips passed to playAnimation but not yet seen playing; a queued cross-fade stays here until
	/// the queue reaches it.
	/// </summary>
	public List<string> pendingToPlayClips;
	
	/// <summary>
	/// Last name passed to playAnimation. The next call reads its needCompleteAnimation flag and
	/// its bundled objects; an empty value skips both lookups.
	/// </summary>
	public string preivousAnimation;
	
	public AnimationStates animationStates;
	
	public AnimationDataSource animationDataSource;
	
	/// <summary>
	/// Set together with state changes in checkCurrentPlayingClipsEnded and read by
	/// checkAnimationState.
	/// </summary>
	private bool _isAnimationing;

//===================================
//event
//===================================	
	public delegate void AnimationControllerInit_EventHandler();
	/// <summary>
	/// Raised at the end of initAll; AnimationResolver starts its idle cycle from it.
	/// </summary>
	public static event AnimationControllerInit_EventHandler AnimationControllerInit;
	public delegate void AnimationLoop_EventHandler(string animationName);
	/// <summary>
	/// Raised with a clip name when Update finds that tracked clip no longer playing.
	/// </summary>
	public static event AnimationLoop_EventHandler Animation_End;
	public delegate void AnimationState_EventHandler(AnimationStates aniStates);
	/// <summary>
	/// Raised on every ChangeAnimationState call, even when the state does not change.
	/// </summary>
	public static event AnimationState_EventHandler Animation_States;
	
	private void Awake()
	{
	}
	

	void Update()
	{
		// Ended clips are checked before pending ones are promoted, so a clip promoted this frame
		// is first checked for ending on the next frame.
		checkCurrentPlayingClipsEnded();
		findCurrentPlayingClips();
	}
	
	
	public void initAll()
	{
		Debug.Log("Init ALL");
		pendingToPlayClips = new List<string>();
		currentPlayingClips = new List<string>();
		
		
		animationStates = AnimationStates.AnimationEnd;
		_isAnimationing = false;
		
		if(AnimationControllerInit != null)
		{
			AnimationControllerInit();
		}
	}
	
	/// <summary>
	/// Brings animationStates into line with _isAnimationing, changing it only when the two
	/// disagree.
	/// </summary>
	private void checkAnimationState()
	{
		if(animationStates == AnimationStates.AnimationEnd)
		{
			if(_isAnimationing)
			{
				ChangeAnimationState(AnimationStates.AnimationPlaying);
			}
		}else if(animationStates == AnimationStates.AnimationPlaying){
			if(!_isAnimationing)
			{
				ChangeAnimationState(AnimationStates.AnimationEnd);
			}
		}
	}
	
	private void findCurrentPlayingClips()
	{
		for(int i=0;i<pendingToPlayClips.Count;i++)
		{
			string clipName = pendingToPlayClips[i];
			if(animation.IsPlaying(clipName))
			{
				if(!currentPlayingClips.Contains(clipName))
				{
					currentPlayingClips.Add(clipName);
				}
				
				pendingToPlayClips.RemoveAt(i);			
			}
			
		}
	}
	
	/// <summary>
	/// A clip still playing sets the state from its own needCompleteAnimation flag, so with several
	/// tracked clips the last one in the list decides. The state is rebroadcast every frame while a
	/// clip plays.
	/// </summary>
	private void checkCurrentPlayingClipsEnded()
	{
		for(int i=0;i<currentPlayingClips.Count;i++)
		{
			string clipName = currentPlayingClips[i];
			if(!animation.IsPlaying(clipName))
			{
				if(Animation_End != null)
				{
					Animation_End(clipName);
				}
				
				ChangeAnimationState(AnimationStates.AnimationEnd);
				_isAnimationing = false;
				
				currentPlayingClips.RemoveAt(i);
			}else{
				// Every tracked clip name must be a key in primaryAnimationSource, or the
				// dictionary lookup throws.
				if(animationDataSource.primaryAnimationSource[clipName].needCompleteAnimation==true)
				{
					ChangeAnimationState(AnimationStates.AnimationPlaying);
					_isAnimationing = true;
				}else{
					ChangeAnimationState(AnimationStates.AnimationEnd);
					_isAnimationing = false;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Same as the two-argument overload with bundled animations enabled.
	/// </summary>
	public void playAnimation(string animationName)
	{ 
		playAnimation(animationName, true);
	}
	
	
	/// <summary>
	/// Play Primary animation
	/// BundleAnimation will play after primary animation is completed 
	/// </summary>
	/// <param name="animationName">
	/// Name of the primary animation
	/// </param>
	public void playAnimation(string animationName, bool useBundledAnimation)
	{
		
		// The flag comes from the previous clip, not the new one. If the earlier clip requires
		// completion, the new clip is queued with CrossFadeQueued; otherwise it cuts in with
		// CrossFade.
		bool needCompleteAni;
		if(preivousAnimation != string.Empty)
		{
			needCompleteAni = animationDataSource.primaryAnimationSource[preivousAnimation].needCompleteAnimation;
		}else{
			needCompleteAni = false;
		}
		
		
		// Audio starts at once, even when the clip itself is queued; a null audioClip plays
		// nothing.
		string audioClip = animationDataSource.primaryAnimationSource[animationName].audioClip;
		if(audioClip != null)
		{
			AudioController.PlayOneShot(audioClip);
		}
		
		if(needCompleteAni)
		{
			ChangeAnimationState(AnimationStates.AnimationPlaying);
			animation.CrossFadeQueued(animationName);
		}else{
			ChangeAnimationState(AnimationStates.AnimationEnd);
			animation.CrossFade(animationName);
		}
		
		
		if(!pendingToPlayClips.Contains(animationName))
		{
			pendingToPlayClips.Add(animationName);
		}
		
		// When cutting in, the previous clip's bundled objects are stopped and rewound, then
		// hidden or sent OnBundleAnimationFinished, once.
		if(!needCompleteAni)
		{ 
				if(checkBundleAnimation(preivousAnimation))
				{
					int len = animationDataSource.primaryAnimationSource[preivousAnimation].bundledAnimationSource.Length;
					for(int i =0;i<len;i++)
					{
						GameObject anio = animationDataSource.primaryAnimationSource[preivousAnimation].bundledAnimationSource[i].bundledAnimationObject;

						anio.animation.Stop();
						anio.animation.Rewind();
						BundledAnimationSource anii = animationDataSource.primaryAnimationSource[preivousAnimation].bundledAnimationSource[i];
							if(anii.needHideObject == true)
							{
								anio.SetActiveRecursively(false);
							}else if(anii.useCallBack == true){
								anio.SendMessage("OnBundleAnimationFinished");
							}
							
							
					}					
					
				}
			
		}else{
			
			// When the previous clip must complete, its bundled objects are still stopped and
			// rewound, and every emitter under them is turned off. Only needHideObject entries are
			// hidden; no OnBundleAnimationFinished message is sent on this path.
			if(checkBundleAnimation(preivousAnimation))
			{
				
				int len = animationDataSource.primaryAnimationSource[preivousAnimation].bundledAnimationSource.Length;
				for(int i =0;i<len;i++)
				{
					GameObject anio = animationDataSource.primaryAnimationSource[preivousAnimation].bundledAnimationSource[i].bundledAnimationObject;

					
						
						anio.animation.Stop();
						anio.animation.Rewind();
					
					ParticleEmitter[] pe = anio.gameObject.GetComponentsInChildren<ParticleEmitter>();
					BundledAnimationSource animi = animationDataSource.primaryAnimationSource[preivousAnimation].bundledAnimationSource[i];
					if(pe.Length > 0)
					{
						for(int j = 0 ;j<pe.Length;j++)
						{
							pe[j].emit = false;
						}
					}
					
					if(animi.needHideObject == true)
					{
						anio.SetActiveRecursively(false);
					}
							
				}

			}
		}
	
		//start Bundle Animation
		if(useBundledAnimation && checkBundleAnimation(animationName))
		{
			// Each entry with a particle object runs playParticleAnimation. Any other entry
			// activates its object and plays its clip on the first Animation in that object's
			// children.
			BundledAnimationSource[] baS  = animationDataSource.primaryAnimationSource[animationName].bundledAnimationSource;
			int len = animationDataSource.primaryAnimationSource[animationName].bundledAnimationSource.Length;
			for(int i = 0;i<len;i++)
			{
				
				if(baS[i].particlesName != null)
				{
					
					Debug.Log(baS[i].particlesName);
					
					StartCoroutine("playParticleAnimation", baS[i]);
					
				}else{

					Debug.Log(baS[i].bundledAnimationObject.name);
					baS[i].bundledAnimationObject.SetActiveRecursively(true);
					Animation _a = baS[i].bundledAnimationObject.GetComponentInChildren<Animation>();
					
					
					// Order 0 plays at once while the previous primary clip is still playing, and
					// queues otherwise; any other order always queues behind that object's current
					// clip. preivousAnimation still names the earlier clip here.
					if(baS[i].order ==0)
					{
						if(!animation.IsPlaying(preivousAnimation))
						{
							_a.PlayQueued(baS[i].clip);
						}else{
							_a.Play(baS[i].clip);
						}
					
					}else{
						_a.PlayQueued(baS[i].clip);
					}
				
				}
			}
			
		}

			// Updated last so that all the bundle handling above refers to the clip being
			// replaced.
			preivousAnimation = animationName;

		

	}
	
	
	
	/// <summary>
	/// Frame numbers assume 30 fps: start frame 15 waits 0.5 s, so 15..45 emits for 1 s and
	/// stops at 1.5 s.
	/// </summary>
	public IEnumerator playParticleAnimation(BundledAnimationSource bunAni)
	{
		
		// Emitters are gathered once, before the first wait.
		ParticleEmitter[] pe = bunAni.particlesName.gameObject.GetComponentsInChildren<ParticleEmitter>();
		
		float startTime = bunAni.particlesStartFrame / 30f;
		// A duration measured from the moment emission starts, not an end time, because the second
		// wait begins only after the first.
		float endTime = (bunAni.particlesEndFrame - bunAni.particlesStartFrame) / 30f;
		
		yield return new WaitForSeconds(startTime);
		
		for(int i=0;i<pe.Length;i++)
		{
			pe[i].emit = true;
		}
		
		yield return new WaitForSeconds(endTime);
		
		for(int i=0;i<pe.Length;i++)
		{
			pe[i].emit = false;
		}
		
	}
	
	
	/// <summary>
	/// Only stops the clip on the component; list cleanup and Animation_End follow on the next
	/// Update.
	/// </summary>
	public void stopAnimation(string animationName)
	{
		animation.Stop(animationName);
	}
	
	public void ChangeAnimationState(AnimationStates aniState)
	{
		animationStates = aniState;
		
		if(Animation_States != null)
		{
			Animation_States(aniState);
		}
	}
	
	
	
	/// <summary>
	/// An empty name gives false without a lookup; any other name must be a key, or the lookup
	/// throws.
	/// </summary>
	public bool checkBundleAnimation(string animationName)
	{
		bool b = false;
		if(animationName != string.Empty)
		{
			if(animationDataSource.primaryAnimationSource[animationName].bundledAnimationSource.Length > 0)
			{
				b = true;
			}
		}
		
		
		return b;
	}
	
}
