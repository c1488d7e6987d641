/*
 * Wraps native iOS functions, linked into the player through the __Internal import, so other
 * scripts can check for and open installed apps and read the device ID, bundle ID and version.
 * Each public method calls its native counterpart only on iPhone. Everywhere else it returns a
 * fixed fallback (false, "0" or "1.0"), so the editor and other platforms never reach the native
 * symbols.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class CheckAppInstallController : MonoBehaviour {
	
	[DllImport("__Internal")]
	private static extern bool checkAppInstalled(string id);
	
	[DllImport("__Internal")]
	private static extern bool openApp(string id);
	
	[DllImport("__Internal")]
	private static extern string getUDID();
		
	[DllImport("__Internal")]
	private static extern string getBundleID();
	
	[DllImport("__Internal")]
	private static extern string getVersion();
	
	public CheckAppInstallController () {
	
	}
	
	public static bool CheckAppInstalled (string bundleID) {
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			return checkAppInstalled(bundleID);
		
		}else{
			return false;
		}
	}
	
	public static bool OpenApp (string bundleID, string itunesID){
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			
			// When the native open call fails, the store page for itunesID opens instead and false
			// is returned. A false result can therefore mean either a non-iOS platform or an app
			// that could not be opened.
			if(openApp(bundleID)){
				return true;
				
			}else{
				Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id="+itunesID);
				return false;
			}
			
		}else{
			return false;
		}
	}
	
	public static string GetUDID (){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			return getUDID();
		} else {
			return "0";
		}
	}
	
	public static string GetBundleID (){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			return getBundleID();
		} else {
			return "0";
		}
	}
	
	public static string GetVersion () {
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			return getVersion();
		} else {
			return "1.0";
		}
	}
}
