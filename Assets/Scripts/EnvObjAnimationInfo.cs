	/// <summary>
	/// One animation's clip, sound and timed particles; objName keys the clip.
	/// </summary>
	public class EnvObjAnimationInfo{
		
		public string objName;		
		public string animationClip;
		public string audioClip;
		public EvnAnimationBundleParticleDataInfo[] envAnimationBundleParticleDataInfo;

	}
