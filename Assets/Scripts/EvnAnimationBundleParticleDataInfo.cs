	/// <summary>
	/// Emitter name with start frame and duration, counted at 30 fps.
	/// </summary>
	public class EvnAnimationBundleParticleDataInfo{
		
		public string particleName;
		public int startFrame;
		public int duration;
		
	}
