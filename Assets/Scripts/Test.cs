	/// <summary>
	/// Plain class holding two public string fields, key1 and key2.
	/// </summary>
	public class Test {
		public string key1;
		public string key2;
	}
