/*
 * Holds the game's shared state in static fields: lookup tables built from XML resources, the
 * persisted save data and the coin balance. It also provides helpers for ads, scene changes and
 * usage events. One persistent instance runs Start in a fixed order: tables first, then save data,
 * then the coin balance copied from it, then event listeners. Only after all of that does it set
 * _isGameInit, which gates saving on pause and quit. Methods that change save data call saveAll,
 * which writes the whole object to savedata.xml.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class GameController : MonoBehaviour {
	
	private static GameController _GameController;
	
	public static MagicItemComponent magicItemComponent;
	public static AnimationData animationData;
	public static EnvObjData envObjData;
	public static MagicComboComponent magicComboComponent;
	public static InAppPurchaseComponent inAppPurchaseComponent;
	public static NumberOfAnimationType numOfAnimationType;
	
	public static SaveData currentSaveData;
	
	/// <summary>
	/// Names picked for the current show, kept without duplicates. resetShow swaps in a new list,
	/// so a list returned earlier by checkSelectedItem keeps the old contents.
	/// </summary>
	public static List<string> selectedItem = new List<string>();
	public static Dictionary<string, MagicItem> magicItemInfo = new Dictionary<string, MagicItem>();
	public static Dictionary<string, MagicComboName> magicComboInfo = new Dictionary<string, MagicComboName>();
	public static Dictionary<string, PrimaryAnimationData> animationDataInfo = new Dictionary<string, PrimaryAnimationData>();
	//env animation
	public static Dictionary<string, EnvObjDataInfo> envObjAnimationOwnData = new Dictionary<string, EnvObjDataInfo>(); // include play animation number and idle animation number 
	/// <summary>
	/// The inner key comes from each animation entry's objName field. That field must therefore
	/// equal the clip names, such as play0 or idle0, that EnvObjectAnimationController requests.
	/// </summary>
	public static Dictionary<string, Dictionary<string, EnvObjAnimationInfo>> envObjDataInfo = new Dictionary<string, Dictionary<string, EnvObjAnimationInfo>>(); // (EnvObjectName), (AnimationName, EnvObjAnimationInfo)	
	/// <summary>
	/// Filled in initXML from each entry's purchasePrice and addCoins fields.
	/// </summary>
	public static Dictionary<string, int> inAppPurchaseInfo = new Dictionary<string, int>(); // (PurchaseProductID, CoinAdd)
	
	/// <summary>
	/// Working coin balance; setCoins copies it into currentSaveData.coins after each accepted
	/// change.
	/// </summary>
	public static int ownedCoin;
	
	/// <summary>
	/// Set only at the end of Start, so pause and quit skip saving until the save data has been
	/// loaded.
	/// </summary>
	public bool _isGameInit = false;
	
	private static GameScene gameScene;
	
	public void Awake(){
		
		UnityEngine.Object[] gameControllers = FindObjectsOfType(typeof(GameController));
		
		// The count includes this object, so a later duplicate removes itself before its Start can
		// reload the static tables.
		if(gameControllers.Length > 1){
			Debug.LogWarning("Multiplae Game Controller found. Delete redundancy");
			DestroyImmediate(this.gameObject);
			return;
		}else{
			DontDestroyOnLoad(this.gameObject);
		}		
		
		_GameController = this;
	}
	
	public static GameController GetGameController(){
		
		if(_GameController == null){
			
			GameObject gameController = new GameObject();
			// AddComponent runs Awake immediately, and Awake also assigns _GameController.
			_GameController = gameController.AddComponent<GameController>();
		}
		
		return _GameController;		
	}
	
	public void Start(){
		
		initScene();
		
		initXML();
		
		initSaveData();
		
		initData();
		
		registerRatingListeners();
		
		registerAlertListener();
		
		_isGameInit = true;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			
			EtceteraBinding.askForReview(5, 8, "Rate My Pet Pandingo! Thankyou!", string.Empty, "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + Initialization.ItunesID);
			
			Debug.Log("rating sys");
		}
		
		
		
	}
	
	public static void initScene(){
		
		gameScene = GameScene.Init;
			
	}
	
	public void initSaveData(){
		
		Debug.Log("init save data");
		
		// With no save file, defaults are created and written at once so the file exists for later
		// loads.
		if(!File.Exists(documentDirectory()+"savedata.xml")){
			
			Debug.Log("no save data");
				
			currentSaveData = DefaultSaveData.ResetSaveData();
			
			saveAll();
			
			
		}else {
			
			
			Debug.Log(" load save data");
			
			// An existing file is loaded as it is; defaults apply only when no file exists.
			currentSaveData =
			XMLSerializer.DeserializeObject<SaveData>(
				documentDirectory()+"savedata.xml"
			);			
						
		}		
		
	}
	
	public void initData(){
		
		ownedCoin = currentSaveData.coins;
	}
	
	public void initXML () {
			
	Debug.Log("magic Item");
	
		TextAsset magicItemSettings = ((TextAsset)(Resources.Load("XML/MagicItem")));//initailize magic item xml and storage 
		magicItemComponent = XMLSerializer.DeserializeObject2<MagicItemComponent>(magicItemSettings.text);
		
		for(int i=0;i<magicItemComponent.magicItem.Length;i++){
			
			// Dictionary.Add throws on a repeated key, so names must be unique within each XML
			// file. Because the tables are static, this loading may run only once per process.
			magicItemInfo.Add(magicItemComponent.magicItem[i].itemName, magicItemComponent.magicItem[i]);
			
		}
		
		Debug.Log("animation Data");
		
		TextAsset animationDataSetting;
		animationDataSetting = ((TextAsset)(Resources.Load("XML/animationData")));//initialize animation XML into AnimationData (SceneTransition No required)
		animationData = XMLSerializer.DeserializeObject2<AnimationData>(animationDataSetting.text);
		
		
		for(int i=0;i<animationData.primaryAnimationData.Length;i++){ 
			
			animationDataInfo.Add(animationData.primaryAnimationData[i].animationName, animationData.primaryAnimationData[i]);
			
		}
		
		Debug.Log("magic Combo");
		
		TextAsset magicItemCombo;
		magicItemCombo = ((TextAsset)(Resources.Load("XML/MagicCombo")));//initailize magic combo string
		magicComboComponent = XMLSerializer.DeserializeObject2<MagicComboComponent>(magicItemCombo.text);
		
		for(int i=0;i<magicComboComponent.magicComboName.Length;i++){
			
			magicComboInfo.Add(magicComboComponent.magicComboName[i].MagicComboComponentName, magicComboComponent.magicComboName[i]);
			
		}
		
		Debug.Log("env animation Data");
		
		TextAsset envAnimationDataSetting;
		envAnimationDataSetting = ((TextAsset)(Resources.Load("XML/envAnimationData"))); // initialize env animation XML into envObjData(swith to scene No required)
		envObjData = XMLSerializer.DeserializeObject2<EnvObjData>(envAnimationDataSetting.text);
		
		for(int i=0;i<envObjData.envObjDataInfo.Length;i++){
			
			Dictionary<string, EnvObjAnimationInfo> temp_argument = new Dictionary<string, EnvObjAnimationInfo>();
			for(int j=0;j<envObjData.envObjDataInfo[i].envObjAnimationInfo.Length;j++){
				temp_argument.Add(envObjData.envObjDataInfo[i].envObjAnimationInfo[j].objName, envObjData.envObjDataInfo[i].envObjAnimationInfo[j]);
			}
			envObjDataInfo.Add(envObjData.envObjDataInfo[i].envObjName, temp_argument);
		}
		
		// A second pass maps each object name to its whole entry, which holds the play and idle
		// clip counts.
		for(int i=0;i<envObjData.envObjDataInfo.Length;i++){
			envObjAnimationOwnData.Add(envObjData.envObjDataInfo[i].envObjName, envObjData.envObjDataInfo[i]);
		}
		
		Debug.Log("purchase Data");
		
		TextAsset purchaseDataSetting;
		purchaseDataSetting = ((TextAsset)(Resources.Load("XML/PurchaseData"))); // initialize in app purchase XML into InAppPurchaseInfo(for purchase item added in the game Shop)
		inAppPurchaseComponent = XMLSerializer.DeserializeObject2<InAppPurchaseComponent>(purchaseDataSetting.text);
		
		for(int i=0;i<inAppPurchaseComponent.inAppPurchaseInfo.Length;i++){
			inAppPurchaseInfo.Add(inAppPurchaseComponent.inAppPurchaseInfo[i].purchasePrice, inAppPurchaseComponent.inAppPurchaseInfo[i].addCoins);
		}
		
		Debug.Log("num of Animation");
		
		TextAsset numOfAnimationTypeSettings;
		numOfAnimationTypeSettings = ((TextAsset)(Resources.Load("XML/noOfAnimationType")));// initailize number of animation XML into NumberOfAnimationType(check editor setting)
		numOfAnimationType = XMLSerializer.DeserializeObject2<NumberOfAnimationType>(numOfAnimationTypeSettings.text);
		
		
		
		
	}
	
	public static void selectedShow (string itemName){
		
		if(!selectedItem.Contains(itemName)){			
			selectedItem.Add(itemName);
			
			
		}
		
	}
	
	public static List<string> checkSelectedItem () {
		
		return selectedItem;
	}
	
	public static void resetShow () {
		
		selectedItem = new List<string>();
		
	}
	
	public static AnimationData getAnimationData(){
		return animationData;
	}
	
	/// <summary>
	/// Throws if the name is not in the table built from animationData.
	/// </summary>
	public static int getAnimationLength (string animationName) {	
			
		return animationDataInfo[animationName].animationLength;
		
	}
	
	
	//platform dependent, return document dir accroding to platform
	public static string documentDirectory (){
		
		string dir = string.Empty;
			
			 if(Application.platform == RuntimePlatform.IPhonePlayer ||Application.platform == RuntimePlatform.Android) {
										
				// A slash is appended so file names can be concatenated directly.
				dir = Application.persistentDataPath + "/";
				
			} else {
				
				// Elsewhere the empty prefix makes savedata.xml a relative path, resolved against
				// the process's working directory.
				dir = string.Empty;
			
			}
		
		return dir;
			
	}
	
	//save save data
	public static void saveAll () {
		
		XMLSerializer.SerializeObject(currentSaveData, documentDirectory()+"savedata.xml");
		
	}
	
	//day change
	private void getDailyGift () {
		
		if(CurrentPlatformSetting.currentAppPricing != AppPricing.PayApp){
			// Adds 30 coins in every edition except the paid one.
			GameController.setCoins(30);//coin changed
		}
		
	}
	
	//exit
	public void LateUpdate () {
		
		// On Android the back button arrives as Escape. The alert's Quit button is handled by
		// alertButtonClickedEvent.
		if(Input.GetKeyUp(KeyCode.Escape)){	
			
			
			if(CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp){
				
				// Within the first three days of play, the free edition's quit message mentions
				// extra points.
				if(checkExtraBonus()){
										
					EtceteraAndroid.showAlert("Quit", "Come back tomorrow to get EXTRA free pet points!",  "Quit", "Cancel");
				}else{
					
					EtceteraAndroid.showAlert("Quit", "Come back tomorrow for daily bonus!",  "Quit", "Cancel");
				}
				
			}else{
				
				EtceteraAndroid.showAlert("Quit", "Do you want to exit the game?",  "Quit", "Cancel");
				
			}
			
			
		}
		
	}
	
	private void registerAlertListener(){
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;	
	}
	
	private void removeAlertListener(){
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	private void alertButtonClickedEvent(string n){
		// The handler receives the pressed button's title, so this string must equal the title
		// passed to showAlert.
		if(n == "Quit"){
			StartCoroutine(quitGame());
		}
	}
	
	private IEnumerator quitGame (){
		// Killing the process skips Unity's normal shutdown callbacks, so the save and session end
		// are run by hand first. There is a one-frame wait before the kill.
		OnApplicationQuit();
		yield return null;
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
	
	//on quit test
	private void OnApplicationQuit(){
		
		if(_isGameInit)
			saveAll();
		
		FlurryController.onEndSession();
		
	}
	
	
	//on pause test
	private void OnApplicationPause(bool b){ //'bool b' is not 'b' , 'b' == true, mean that it paused, 'b' == false, mean it resumed
		
		if(_isGameInit)
			saveAll();
		
		// Each pause ends the analytics session and each resume starts a new one.
		if(b){
			
			FlurryController.onEndSession();
		}else{
			
			FlurryController.onStartSession();
		}
		
	}
	
	
	//set coin with integer (coins) , return a boolean value (can buy an item or not)
	public static bool setCoins (int coins) {
		
		// Example: with 20 coins, setCoins(-15) leaves 5, saves and returns true. setCoins(-50)
		// would reach -30, so the balance is restored from the save data and false is returned.
		// The paid edition never changes coins and always returns true.
		if(CurrentPlatformSetting.currentAppPricing != AppPricing.PayApp){
			
			ownedCoin += coins;
			if(ownedCoin < 0){
				ownedCoin = currentSaveData.coins;
				saveAll();
				return false;
			}else{
				currentSaveData.coins = ownedCoin;
			
				saveAll();
				return true;
			}
		}else{
			return true;
		}
	}
	
	
	//get currnet coins (int)
	public static int getOwnedCoin () {
			
		return ownedCoin;
	}
	
	public static void finishFirstGameMode () {
		
		currentSaveData.isFirstGameMode = false;
		
		saveAll();
	}
	
	public static void finishFirstItemPage () {
		
		currentSaveData.isFirstItemPage = false;
		
		saveAll();
		
	}
	
	public static void buyAd() {
		
		// Saved first; showAD checks this flag, so ads stay off in later sessions.
		currentSaveData.isboughtAD = true;
		
		saveAll();
		
		destroyAD();
	}
	
	public static void showAD () {
			
		// Ads appear only in the coin edition and only if removal was not bought.
		if(!currentSaveData.isboughtAD && CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp){
			AdController.showAD();
		}
	}
	
	public static void destroyAD () {
		
		AdController.destroyAD();
	}
	
	public static void changeGameScene(GameScene gs){
		
		string sceneName = string.Empty;
		
		gameScene = gs;
		
		switch(gs){
		case GameScene.MainScene:
			AudioController.PlayMusic(0);
			sceneName = "mainScene";
			break;
		case GameScene.ShowStage:
			showAD();
			AudioController.StopMusic();
			sceneName = "showStage";
			break;
		}
		
		// Scene values other than the two handled leave sceneName empty, and it is still passed to
		// LoadLevel.
		LoadScene.LoadLevel(sceneName);
	}
	
	public static void haveMagicShow () {
		// The count is raised before the checks, so the third show is the first with a count above
		// 2.
		currentSaveData.playedMagicTimes += 1;
		
		FlurryController.LogEvent("Played Magic Show", "Magic Show", currentSaveData.playedMagicTimes.ToString());
		
		if(CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp){
			
			// The coin edition completes its action only once, guarded by the saved flag; the paid
			// edition fires an action on every show past the thresholds.
			if(currentSaveData.playedMagicTimes>2 && !currentSaveData.doneMagicShowPlayPerAction){
				TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[3]);
				
				currentSaveData.doneMagicShowPlayPerAction = true;
				saveAll();
			}
			
		}else{
			
			// Paid-edition thresholds are checked from the highest down: shows 3 to 5 use action
			// 0, shows 6 to 8 use action 1, and show 9 onward uses action 2.
			if(currentSaveData.playedMagicTimes>8){
				TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[2]);
				
				saveAll();
			}else if(currentSaveData.playedMagicTimes>5){
				TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[1]);
				saveAll();
			}else if(currentSaveData.playedMagicTimes>2){
				TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[0]);
				saveAll();
			}
		}
		
		
	}
	
	public static void FinishDailyPPA(){
		currentSaveData.doneDailyPlayPerAction = true;
		saveAll();
	}
	
	
	//RatingAgent
	private void registerRatingListeners(){
		
			RatingAgent.OnRated += rated;
	}
		
	private void removeRatingListener(){
			
		RatingAgent.OnRated -= rated;
		
	}
		
	private void rated(){
		// Only the free edition rewards a rating. It adds 60 coins and refreshes the coin display
		// when the main scene controller is present.
		if(CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp)
		{
			FlurryController.LogEvent("Rating - get coins");
			setCoins(60);
			GameObject mainScene = GameObject.FindWithTag("mainSceneController");
			if(mainScene != null) mainScene.GetComponent<MainSceneController>().updateCoinDisplay();
		}
		
	}
	
	public static bool checkExtraBonus () {
		
		bool result = false;
		
		if(CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp){
			
			// TotalDays is fractional, so a first game 2.5 days ago still counts and one 3 days
			// ago does not.
			if((DateTime.Now - currentSaveData.firstTimeGame).TotalDays < 3){
				result = true;
			}
			
		}
		return result;
	}
}
