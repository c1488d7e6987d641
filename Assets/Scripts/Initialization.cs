/*
 * Bootstraps the app once at launch. It caches the store ID, keeps the purchase and offer managers
 * alive across scene loads, starts analytics, initialises the offer and store services, and
 * finally loads the main scene through GameController. ItunesID stays empty until this Start has
 * run.
 */
using UnityEngine;

public class Initialization : MonoBehaviour {
	
	private static string _ItunesID = string.Empty;
	
	public TapjoyManager tapjoyManager;
	public StoreKitManager storeKitManager;
	
	void Start () {
		
		_ItunesID = CurrentPlatformSetting.ituneID;
		
		DontDestroyOnLoad(tapjoyManager.gameObject);
		DontDestroyOnLoad(storeKitManager.gameObject);
		
		initFlurry();
		
		//init Tapjoy
		TapjoyController.init(CurrentPlatformSetting.tapjoyID, CurrentPlatformSetting.tapjoySKey);
		
		// On Android paid editions, the action at index 3 is registered as the paid-app action.
		if(CurrentPlatformSetting.currentPlatform == Platform.Android){
			if(CurrentPlatformSetting.currentAppPricing == AppPricing.PayApp){
				TapjoyAndroid.enablePaidAppWithActionID(CurrentPlatformSetting.tapjoyPlayPerActionIDs[3]);//this method should be called after TapjoyAndroid.connect(); only after connecting, it could be called
			}
		}
		
		
		StoreKitController.init();

		if(Application.platform == RuntimePlatform.IPhonePlayer){
			AdBinding.rotateToOrientation(DeviceOrientation.Portrait);
		}
		
		GameController.changeGameScene(GameScene.MainScene);
		
	}
	
	private void initFlurry (){
		
		FlurryController.onStartSession();
		FlurryController.setContinueSessionMillis(30000);
		
	}
	
	public static string ItunesID
	{
		get { return _ItunesID; }
	}
}
