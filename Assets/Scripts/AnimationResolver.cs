/*
 * Chooses which named clip to play and hands it to AnimationController. Awake subscribes to the
 * controller's static init and end events and to ItemPageController.changeScene. Init, and each
 * end of the clip this resolver last requested, trigger idle. Body-part methods pick a random
 * variant by name prefix and block further body-part requests until their clip ends; idle is never
 * blocked. Variant counts are copied from GameController in Start.
 */
using UnityEngine;



public class AnimationResolver : MonoBehaviour 
{
	public AnimationController animationController;
	private string _currentAnimation;
	
	/// <summary>
	/// Counts consecutive idle0 plays. Calls 1 to 4 play idle0 and raise it to 4; call 5 plays a
	/// random variant and resets it to 0, so the cycle spans five calls.
	/// </summary>
	private int idleLoop = 0;
	private int noOfAppearSpIdle = 4;
	
	public static NumberOfAnimationType numOfAnimationType;
	
	/// <summary>
	/// Set by each body-part method and cleared only when Animation_End names _currentAnimation.
	/// </summary>
	private bool _isAnimationing;
	
	
	public void Awake()
	{
		registerAnimationListeners();
		registerAnimationControllerInitListeners();
		registerChangeSceneListeners();
	}
	
	// Use this for initialization
	public void Start()
	{
		initRef();
	}
	
	public void initRef()
	{
		numOfAnimationType = GameController.numOfAnimationType;
		
	}
	
	public void idle()
	{
		int i;
			
		string aniName;
			
		if(idleLoop < noOfAppearSpIdle)
		{
			aniName = "idle0";
			idleLoop ++;
		}else{
			// Unity's integer Random.Range excludes the maximum: with noOfIdle 4 this picks idle1
			// to idle3, never idle0.
			i = Random.Range(1, numOfAnimationType.noOfIdle);

			aniName = "idle"+i;
			
			idleLoop = 0;
		}
			
			playAnimation(aniName);
		
	}
	
	public void head()
	{
		if(!_isAnimationing)
		{

			
				// Range(0, n) yields 0 to n-1, so noOfHead 3 gives head0 to head2.
				int i = Random.Range(0, numOfAnimationType.noOfHead);
				
			string aniName = "head"+i;
			
			_isAnimationing = true;
			
			playAnimation(aniName);
		}
	}
	
	public void lHand()
	{
	if(!_isAnimationing)
		{
		
			
			int i = Random.Range(0, numOfAnimationType.noOfLHand);
			
			string aniName = "Lhand"+i;
			
			_isAnimationing = true;
			
			playAnimation(aniName);	
			}
	}
	
	public void rHand()
	{
		if(!_isAnimationing)
		{


			
				int i = Random.Range(0, numOfAnimationType.noOfRHand);
				
			string aniName = "Rhand"+i;
				_isAnimationing = true;
			
				playAnimation(aniName);	
			}
	}
	
	public void lFoot()
	{
		if(!_isAnimationing)
		{
			
		
			
				int i = Random.Range(0, numOfAnimationType.noOfLFoot);
				
			string aniName = "Lfoot"+i;
			
			_isAnimationing = true;
			
			playAnimation(aniName);
		}
	}
	
	public void rFoot()
	{
		if(!_isAnimationing)
		{

			
				int i = Random.Range(0, numOfAnimationType.noOfRFoot);
				
			string aniName = "Rfoot"+i;
			
			_isAnimationing = true;
			
			playAnimation(aniName);
		}
	}
	
	public void tummy()
	{
		if(!_isAnimationing)
		{
			
		
			
				int i = Random.Range(0, numOfAnimationType.noOfTummy);
			
			// Tummy requests play clips with the "chest" prefix.
			string aniName = "chest"+i;
			
			_isAnimationing = true;
			
			playAnimation(aniName);
		}
	}
	
	
	/**
	 * Plays the given animation and remembers it as the current one
	 * @api public
	 * @param {aniname}
	 */
	public void playAnimation(string aniName)
	{
		animationController.playAnimation(aniName);
		
		// Recorded so animation_End reacts only to the clip this resolver last asked for.
		_currentAnimation = aniName;		
		
	}
	
	

//===========================================
//Event Handler
//===========================================
	private void registerAnimationListeners()
	{
		AnimationController.Animation_End += new AnimationController.AnimationLoop_EventHandler(animation_End);
	}
	
	private void removeAnimationListeners()
	{
		// Removing with a new delegate works because delegates compare equal by target and method.
		AnimationController.Animation_End -= new AnimationController.AnimationLoop_EventHandler(animation_End);
	}
	
	/// <summary>
	/// When the current clip ends, the block lifts and idle plays; an ending idle clip therefore
	/// starts the next idle.
	/// </summary>
	private void animation_End(string animationName)
	{
		if(_currentAnimation == animationName)
		{
			_isAnimationing = false;
			idle();
		}
	}
	
	private void registerAnimationControllerInitListeners()
	{
		AnimationController.AnimationControllerInit += new AnimationController.AnimationControllerInit_EventHandler(animationControllerinit);
	}
	
	
	private void removeAnimationControllerInitListeners()
	{
		AnimationController.AnimationControllerInit -= new AnimationController.AnimationControllerInit_EventHandler(animationControllerinit);
	}
	
	private void animationControllerinit()
	{
		idle();
	}
	
	
	private void registerChangeSceneListeners()
	{
		ItemPageController.changeScene += new ItemPageController.ChangeScene_EventHandler(changeScene);
	}
	
	
	private void removeChangeSceneListeners()
	{
		ItemPageController.changeScene -= new ItemPageController.ChangeScene_EventHandler(changeScene);
	}
	
	
	/// <summary>
	/// The events are static and hold this instance, so all three handlers are dropped before the
	/// scene changes.
	/// </summary>
	private void changeScene()
	{
		removeAnimationControllerInitListeners();
		removeAnimationListeners();
		removeChangeSceneListeners();
	}
	
}
