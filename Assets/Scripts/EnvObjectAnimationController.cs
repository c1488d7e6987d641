/*
 * Drives one environment object's legacy animations, along with the particle emitters and sounds
 * tied to each clip. Clip data comes from GameController's dictionaries, keyed first by this
 * GameObject's name and then by clip name, so those tables must be loaded and the names must
 * match. Taps reach activeAnimation, which plays a random play clip. Update falls back to a random
 * idle clip whenever nothing is playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EnvObjectAnimationController : MonoBehaviour {
	public Animation animationObj;
	public ParticleEmitter[] effect;
	/// <summary>
	/// Static and keyed by emitter name, so an emitter replaces an earlier one of the same name.
	/// </summary>
	public static Dictionary<string, ParticleEmitter> effectObj = new Dictionary<string, ParticleEmitter>();
	
	
	
	public void Start(){
		init();
		
		
	}
	
	public void init(){
		animationObj = this.GetComponentInChildren<Animation>();
		if(effect.Length>0){
			for(int i=0; i<effect.Length; i++){
				effectObj[effect[i].name] = effect[i];
				
			}			
		}					
		
	}
	
	public void playAnimation(string animationName){
		
		animationObj.CrossFade(animationName);
		
		// A GameObject name or clip name missing from the data makes this dictionary lookup throw.
		int particleTotalLength = GameController.envObjDataInfo[this.gameObject.name][animationName].envAnimationBundleParticleDataInfo.Length;
		
		if(particleTotalLength>0){
			for(int i=0;i<particleTotalLength;i++){
				
				string particleName = GameController.envObjDataInfo[this.gameObject.name][animationName].envAnimationBundleParticleDataInfo[i].particleName;
				// Entries naming an emitter that no controller has registered are skipped.
				if(effectObj.ContainsKey(particleName)){
					// Each coroutine gets this entry's values, so overlapping ones keep their own.
					int pstartFrame = GameController.envObjDataInfo[this.gameObject.name][animationName].envAnimationBundleParticleDataInfo[i].startFrame;
					int pduration = GameController.envObjDataInfo[this.gameObject.name][animationName].envAnimationBundleParticleDataInfo[i].duration;
					string effectType = GameController.envObjDataInfo[this.gameObject.name][animationName].envAnimationBundleParticleDataInfo[i].particleName;
					
					
					StartCoroutine(playParticles(pstartFrame, pduration, effectType));
				}
			}
		}		
		
		string audioClipName = GameController.envObjDataInfo[this.gameObject.name][animationName].audioClip;	
		// An empty audioClip field means the clip plays without sound.
		if(audioClipName != string.Empty){
			AudioController.PlayOneShot(audioClipName);
		}
		
	}
	
	public void activeAnimation(){
		int numOfPlayAnimation = GameController.envObjAnimationOwnData[this.gameObject.name].noOfPlayAnimation;
		// Random.Range on ints excludes the upper bound, so a count of 3 yields play0, play1 or
		// play2. A count of 0 still yields play0.
		int randomNum = Random.Range(0,numOfPlayAnimation);
		
		playAnimation("play"+randomNum);
	}
	
	public IEnumerator playParticles(int pstartFrame, int pduration, string effectType){
		// startFrame and duration are frames at 30 fps, as in AnimationController.
		yield return new WaitForSeconds(pstartFrame / 30f);		
		// Example: startFrame 15 and duration 60 start emission 0.5 s after the call and stop it 2
		// s later.
		effectObj[effectType].emit = true;
		
		yield return new WaitForSeconds(pduration / 30f);
		effectObj[effectType].emit = false;
		
	}
	
	public void idle(){
		int numOfIdleAnimation = GameController.envObjAnimationOwnData[this.gameObject.name].noOfIdleAnimation;
		int randomNum = Random.Range(0,numOfIdleAnimation);
		
		playAnimation("idle"+randomNum);
	}
	
	
	public void Update(){
		
		if(!animation.isPlaying){	
			idle();
		}
			
	}
	
}
