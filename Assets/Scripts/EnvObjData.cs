	/// <summary>
	/// Root of the envAnimationData XML, one entry per environment object.
	/// </summary>
	public class EnvObjData {
		
		public EnvObjDataInfo[] envObjDataInfo;
		
	}
