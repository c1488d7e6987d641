	/// <summary>
	/// Per-object entry; noOfPlayAnimation 3 allows clips play0 through play2.
	/// </summary>
	public class EnvObjDataInfo{
		
		public string envObjName;
		public int noOfPlayAnimation;
		public int noOfIdleAnimation;
		public EnvObjAnimationInfo[] envObjAnimationInfo;
		
	}
