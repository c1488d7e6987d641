using System;

/// <summary>
/// Serialized to the documents directory as the cached app list.
/// </summary>
[Serializable]
public class AppData
{
	public string itunesID;
	public string bundleID;
	public int group;
	public string name;
	public float price;
	public string thumbnailPath;
	public byte[] thumbnailData;	// Cached thumbnail image, stored with the app list
}
