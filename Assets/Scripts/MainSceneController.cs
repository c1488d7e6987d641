/*
 * Runs the main scene as a small state machine: ChangeMainSceneState sets ads, scene touch, camera
 * rotation, sound volume, the blocking page and the dialog or pop-up for each state, then
 * refreshes the offer-wall button. Start runs init before entering the Normal state and subscribes
 * to static events from the app status panel, the item page and the offer component, which are all
 * removed together when the item page signals a scene change. Help pages clear their first-run
 * flags when toggled, and each LateUpdate checks whether a daily coin gift and a play-per-action
 * report are due for the free app.
 */
using UnityEngine;
using System;

public class MainSceneController : MonoBehaviour {
	
	public MainSceneState mainSceneState;
	/// <summary>
	/// Only the ItemPage and Normal states are stored here, so changeBackToPreviousState and
	/// closePanel return to whichever of those two was entered last.
	/// </summary>
	public MainSceneState perviousMainSceneState;
	
	public UIDialogManager uiDialogManager;
	public PopUpManager popUpManager;
	
	public GameObject blockPage; 
	
	public FingerManager screenFingerManager;
	public FingerManager uiFingerManaer;
	
	public TextMesh coinsDisplay;
	
	public TouchOrbit touchOrbit;
	
	
	public ParticleEmitter backgroundEff;
	
	public GameObject gameModeHelpPage;
	public GameObject itemPageHelpPage;
	
	public GameObject itemPageHelpPagePayVer;
	
	public GameObject gameModeHelpPageAndroid;
	public GameObject gameModelHelpPageAndroidPayVer;
	
	/// <summary>
	/// Seconds in 24 hours; used both as the gift interval and as the width of each play-per-action
	/// day window.
	/// </summary>
	private int refreshTimer=86400;
	
	/// <summary>
	/// Daily gift amounts; the larger one is granted when GameController.checkExtraBonus returns
	/// true.
	/// </summary>
	private int dailyBonusCoins= 30;
	private int extraDailyBonusCoins=60;
	
	public GameObject earnFreePetPointBtn;
	
	
	public void Start(){
		init();
	
		registerAppStatusPanelListeners();
		registerChangeSceneListeners();
		
		registerFreeBtnListeners();
		
		ChangeMainSceneState(MainSceneState.Normal);
		
	}	
	public void init(){		
		updateCoinDisplay();
		itemPageEff(false);
		initHelpPage();
	}
	public void initHelpPage(){
		// On a first run the game help opens at once; setGameHelpPage then clears the flag, so
		// later starts skip it.
		if(GameController.currentSaveData.isFirstGameMode){
			setGameHelpPage(true);
		}
		
	}
	public void ChangeMainSceneState(MainSceneState mss){
		mainSceneState = mss;
		switch (mss){
		case MainSceneState.ItemPage:
			destroyAD();
			
			perviousMainSceneState = mss;
			openItemBox(true);
			itemPageEff(true);
			screenFingerManagerState(false);
			camRotation(false);
			
			uiDialogManager.dialogDisplay(DialogType.ItemPage);
			
			checkFirstTimeOpenItemPage();
			
			// Sound is muted while the item page or the purchase pop-up is open and restored to
			// full in the Normal state.
			AudioController.SetSoundVolume(0f);
			
			break;
		case MainSceneState.Normal:
			showAD();
			itemPageEff(false);
			perviousMainSceneState = mss;
			openItemBox(false);
			screenFingerManagerState(true);
			camRotation(false);
			
			uiDialogManager.dialogDisplay(DialogType.GameDialog);
			
			AudioController.SetSoundVolume(1f);	
			
			break;
		// PopUp raises the blocking page and stops scene touch but shows no dialog itself; the
		// caller must have opened one beforehand.
		case MainSceneState.PopUp:
			blockPage.SetActiveRecursively(true);	
			screenFingerManagerState(false);
			camRotation(false);
			
			break;	
		case MainSceneState.Purchase:		
			blockPage.SetActiveRecursively(true);	
			screenFingerManagerState(false);
			camRotation(false);
			
			popUpManager.popUpDisplay(PopUpDialogType.Purchase);
			
			AudioController.SetSoundVolume(0f);
			break;	
		// BuyAd only stops camera rotation and leaves touch, ads and pages as they are.
		case MainSceneState.BuyAd:
			
			camRotation(false);
			
			break;	
		case MainSceneState.Warning:	
			blockPage.SetActiveRecursively(true);	
			screenFingerManagerState(false);
			camRotation(false);
			
			popUpManager.popUpDisplay(PopUpDialogType.PopUp, PopUpType.NotEnoughMoney);
			
			break;	
		case MainSceneState.MoreGame:
			destroyAD();
			// The app status panel opened here reports its close through closePanel, which returns
			// to the stored state.
			blockPage.SetActiveRecursively(false);
			
			//close touch
			screenFingerManagerState(false);
			
			//jump out game
			initAppStatus();
			
			break;			
		}
		
		
		// Runs after every state change, so the offer-wall button follows the new state.
		setFreeBtnStatus();
	}	
	private void openItemBox(bool isOpen){
		// Lowers the blocking page on both the item and game sides, then swaps which navigation
		// button is visible.
		blockPage.SetActiveRecursively(false);
		
		if(isOpen){
			toItemPageBtn.SetActiveRecursively(false);
			toGamePageBtn.SetActiveRecursively(true);
		}else{
			toItemPageBtn.SetActiveRecursively(true);
			toGamePageBtn.SetActiveRecursively(false);
		}
		
	}	
	public void camRotation(bool isOn){
		if(isOn){
			touchOrbit.enableCamRotate();
		}else{
			touchOrbit.disableCamRotate();		
		}
		
	}	
	
	public void showAD(){
		GameController.showAD();
	}
	public void destroyAD(){
		GameController.destroyAD();
	}
	
	public void changeBackToPreviousState(){
		ChangeMainSceneState(perviousMainSceneState);
	}
	
	public void screenFingerManagerState(bool isOn){
		if(isOn){
			screenFingerManager.enabled = true;
		}else{
			screenFingerManager.enabled = false;
		}
		
	}
	
	public void uiFingerManagerState(bool isOn){
		if(isOn){
			uiFingerManaer.enabled = true;
			
		}else{
			uiFingerManaer.enabled = false;
		}
		
	}	

	public void buyFullVer(){
		popUpManager.popUpDisplay(PopUpDialogType.PopUp, PopUpType.BuyFullVer);
	}
	
	public void updateCoinDisplay(){
		coinsDisplay.text = GameController.getOwnedCoin().ToString();
	}
	
	
	public void checkFirstTimeOpenItemPage(){
		if(GameController.currentSaveData.isFirstItemPage){
			setItemHelpPage(true);
		}
	}
	
	public void itemPageEff(bool isOn){
		backgroundEff.gameObject.SetActiveRecursively(isOn);
		backgroundEff.emit = isOn;
	}
	
	
	public void setGameHelpPage(bool isOn){
		
		// Android uses separate free and paid help pages; other platforms share one.
		if(CurrentPlatformSetting.currentPlatform == Platform.Android){
			
			if(CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp)
				gameModeHelpPageAndroid.SetActiveRecursively(isOn);
			else
				gameModelHelpPageAndroidPayVer.SetActiveRecursively(isOn);
		}else{
			gameModeHelpPage.SetActiveRecursively(isOn);
		}
		
		// Any toggle, open or close, clears the first-run flag, so initHelpPage shows the page
		// only once.
		if(GameController.currentSaveData.isFirstGameMode){
			GameController.finishFirstGameMode();
		}
		
	}
	
	public void setItemHelpPage(bool isOn){
		
		if(CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp)
			itemPageHelpPage.SetActiveRecursively(isOn);
		else
			itemPageHelpPagePayVer.SetActiveRecursively(isOn);
		
		
		if(GameController.currentSaveData.isFirstItemPage){
			GameController.finishFirstItemPage();
		}
	}
	
	public GameObject toItemPageBtn;
	public GameObject toGamePageBtn;
	/// <summary>
	/// Shows the offer-wall button only in the Purchase state and only when the fetched component
	/// status has the offer wall on.
	/// </summary>
	public void setFreeBtnStatus(){
		if(ComponentController.IsOn_OfferWall && mainSceneState==MainSceneState.Purchase) 
			earnFreePetPointBtn.SetActiveRecursively(true);
		else
			earnFreePetPointBtn.SetActiveRecursively(false);
			
	}
	
	public void initAppStatus(){
		AppStatusPanelController.Init();
		FlurryController.LogEvent("Clicked More Game");
	}
	
	#region app status panel listeners
	
	private void registerAppStatusPanelListeners(){
		AppStatusPanelController.OnClosePanel += closePanel;
	}
	
	private void removeAppStatusPanelListener(){
		AppStatusPanelController.OnClosePanel -= closePanel;
	}
	
	void closePanel(){
		//go back to pervious state
		ChangeMainSceneState(perviousMainSceneState);
		
	}
	#endregion
	#region change scene listeners
	void registerChangeSceneListeners(){
		ItemPageController.changeScene += changeScene;
	}
	void removeChangeSceneListener(){
		ItemPageController.changeScene -= changeScene;
	}
	
	void changeScene(){
		endListener();
	}
	#endregion
	/// <summary>
	/// Unsubscribes from all three static events before the scene changes, so they stop calling
	/// into this controller once it is gone.
	/// </summary>
	private void endListener(){
		removeAppStatusPanelListener();
		removeChangeSceneListener();
		removeFreeBtnListener();
		
	}
	
	
	
	//check can give gift every 24 hour
	public void LateUpdate(){
		checkCanGetGift();
	}
	
	void checkCanGetGift(){
		// Only the free app grants gifts. The check runs every frame, but the saved timestamp is
		// moved to now before the gift is given, so one elapsed day yields one gift: 82800 s after
		// the last gift nothing happens, at 86400 s it fires.
		if(CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp){
		
			TimeSpan totalSec = System.DateTime.Now - GameController.currentSaveData.lastGetGiftTime;
			
			if(totalSec.TotalSeconds >= refreshTimer){
				
				
				
				System.DateTime now = System.DateTime.Now;
				GameController.currentSaveData.lastGetGiftTime = now;
				GameController.currentSaveData.comeBackDay++;
				
				// Saves the new timestamp and day count before the coins are granted.
				GameController.saveAll();
				
				getDailyGift();
				
				FlurryController.LogEvent("Come Back Day","Come Back Day",GameController.currentSaveData.comeBackDay.ToString());
				
				// Reports at most one play-per-action per gift, picked by how many days have
				// passed since the first game; only the third-day report marks the daily
				// play-per-action as done.
				if(!GameController.currentSaveData.doneDailyPlayPerAction){
					//try play per action
					if(checkPlayPerActionDate(1)){
						TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[0]);
					}else if(checkPlayPerActionDate(2)){
						TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[1]);
					}else if(checkPlayPerActionDate(3)){
						TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[2]);
						GameController.FinishDailyPPA();
					}
				}
				
				
			}
		
		}
	}
	
	
	/// <summary>
	/// True when the time since the first game lies strictly between date and date+1 days. For
	/// example, 30 hours (108000 s) matches date 1 since 86400 &lt; 108000 &lt; 172800, while
	/// exactly 172800 s matches neither 1 nor 2.
	/// </summary>
	private bool checkPlayPerActionDate(int date){
		TimeSpan totalSec = System.DateTime.Now - GameController.currentSaveData.firstTimeGame;
		
		bool canDone = false;
		
		if(totalSec.TotalSeconds > (date*refreshTimer) && totalSec.TotalSeconds < ((date+1)*refreshTimer)){
			canDone = true;
		}
		
		return canDone;
		
	}
	
	void getDailyGift(){
		int bonus;
		if(GameController.checkExtraBonus()){
			
			GameController.setCoins(extraDailyBonusCoins);
			bonus = extraDailyBonusCoins;
		}else{

			GameController.setCoins(dailyBonusCoins);
			bonus = dailyBonusCoins;
		}
		updateCoinDisplay();
		
		
		//show popup
		popUpManager.popUpDisplay(PopUpDialogType.PopUp,PopUpType.DailyBonus, bonus);
		
	}
	
	void registerFreeBtnListeners(){
		ComponentController.StatusFetched += btnActive;
	}
	void removeFreeBtnListener(){
		ComponentController.StatusFetched -= btnActive;
	}
	
	void btnActive(bool succeed){
		bool isSucceed = true;
		
		// A failed fetch hides the button; a successful one shows it only in the Purchase state
		// and hides it when the offer wall is off.
		switch(succeed){
			case false:
				earnFreePetPointBtn.SetActiveRecursively(false);
				break;
			case true:
				if(ComponentController.IsOn_OfferWall){
					if(mainSceneState==MainSceneState.Purchase) earnFreePetPointBtn.SetActiveRecursively(true);
	 			}else{
	 				earnFreePetPointBtn.SetActiveRecursively(false);	
	 			}
				// The switches may arrive after the main view opened, so the banner follows them.
				if(mainSceneState==MainSceneState.Normal) showAD();
				break;	
		}
	}
}
