/*
 * Fetches on/off switches for ad and offer features from a remote endpoint and publishes them as
 * static flags. A single persistent instance posts the app ID, version and device identifier as
 * JSON inside a form. It parses the reply into the IsOn_ flags and raises StatusFetched when done.
 * FetchStatus can be called from anywhere and creates the instance if none exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComponentController : MonoBehaviour {
	public bool startOnWake = false;
	
	public bool usePresetBundleID = false; //could be set in the inspector
	public string presetBundleID;
	
	public bool usePresetVersion = false;
	public string presetVersion;
	
	public string componentAPIURL = "http://petsalon-ipa.example/api.php";
	
	/// <summary>
	/// Listeners get true after a network failure as well as after a good reply, and false only
	/// when the reply cannot be parsed. On both failure paths the flags keep their previous values.
	/// </summary>
	public delegate void StatusEvent(bool succeed); //event action for status fetched
	public static event StatusEvent StatusFetched;
	
	//global config for ads if enable or not
	public static bool IsOn_OfferWall;
	public static bool IsOn_FeaturedApp;
	public static bool IsOn_BannerAd;
	public static bool IsOn_iAd;
	public static bool IsOn_AdMob;
	public static bool IsOn_Main = false;
	
	public static ComponentController _Instance;

	private void Awake () {
		
		//destroy manager if another instance already exist
		if(FindObjectsOfType(typeof(ComponentController)).Length > 1){
			// The count includes this object, so a second copy destroys itself here and the first
			// one stays as _Instance.
			DestroyImmediate(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);
		
		_Instance = this;
		
		// startOnWake chooses whether Awake or Start makes the first fetch; exactly one of the two
		// runs it.
		if(startOnWake)
			FetchStatus();

		
	}
	
	private void Start () {
		if(!startOnWake)
			FetchStatus();
	}
	
	public static ComponentController GetInstance () {
			
		if(_Instance == null){
			
			GameObject tempObj = new GameObject();
			// AddComponent runs Awake at once, and Awake sets _Instance, so the return below sees
			// the new object.
			tempObj.AddComponent<ComponentController>();
		}
		
		return _Instance;
	}
	
	public static void FetchStatus () {
		
		GetInstance().fetchStatusNow();
	}
	
	private void fetchStatusNow () {
		
		StartCoroutine(fetchStatus());
	}
	
	public IEnumerator fetchStatus () {
		
		string UDID = SystemInfo.deviceUniqueIdentifier;

		Debug.Log("UDID" + UDID);		
		
		string appID = string.Empty;
		string ver = string.Empty;
		
		if(usePresetBundleID){
			appID = presetBundleID;
		}else{
			appID = CheckAppInstallController.GetBundleID();
		}
		
		if(usePresetVersion){
			ver = presetVersion;
		}else{
			ver = CheckAppInstallController.GetVersion();
		}		

		Debug.Log("info " + UDID + " " + appID + " " + ver);
		string jsonText = "{\"appid\":\"" + appID + "\",\"ver\":\"" + ver + "\",\"udid\":\"" + UDID + "\"}";
		
		
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("method", "tjcomponents");
		wwwForm.AddField("data", jsonText);
		
		WWW www = new WWW(componentAPIURL, wwwForm);
		
		yield return www;
		
		if(www.error !=null){
			
			Debug.LogWarning("Cannot fetch component status " + www.error + " . Use existing settings.");
			
			if(StatusFetched !=null)
				StatusFetched(true);
			
		}else{
			
			Dictionary<string, string> jsonDict = JsonSerializer.ToDictionary(www.text);
			
			if(jsonDict != null) {
				
				// Only the string "1" turns a flag on; any other value turns it off. A key missing
				// from the reply makes the dictionary indexer throw.
				IsOn_Main = jsonDict["main"] == "1" ? true:false;
				IsOn_OfferWall = jsonDict["offerwall"] == "1" ? true:false;
				IsOn_FeaturedApp = jsonDict["featuredapp"] == "1" ? true:false;
				IsOn_BannerAd = jsonDict["bannerad"] == "1" ? true:false;
				IsOn_iAd = jsonDict["iad"] == "1" ? true:false;
				IsOn_AdMob = jsonDict["admob"] == "1" ? true:false;
				
				Debug.Log("status " + IsOn_Main + " " + IsOn_OfferWall + " " + IsOn_FeaturedApp + " " + IsOn_FeaturedApp + " " + IsOn_BannerAd + " " + IsOn_iAd + " " + IsOn_AdMob);
				
				if(StatusFetched !=null)
					StatusFetched(true);
			
				
			}else {
				
				Debug.LogWarning("Invalid json format, use existing settings");

				if(StatusFetched !=null)
					StatusFetched(false);
			}
			
		}
	}
}
