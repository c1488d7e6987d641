/*
 * Routes each main-scene button press to the matching action on the scene controller. Help pages
 * open or close, the scene switches between its normal, item, purchase, more-game and pop-up
 * states, and debug buttons change the coin balance. Several presses are logged as analytics
 * events before their action runs.
 */
using UnityEngine;

public class MainSceneButtonController : MonoBehaviour {
	
	public MainSceneController mainSceneController;
	
	public void Start(){
		
	}
	public void clickedButton(MainSceneButton msb){
		switch (msb) {
		case MainSceneButton.GameHelp:
			FlurryController.LogEvent("Main Scene - Clicked game play help");
			
			mainSceneController.setGameHelpPage(true);
			break;
		case MainSceneButton.ItemPageHelp:
			FlurryController.LogEvent("Main Scene - Clicked item page help");
			
			mainSceneController.setItemHelpPage(true);
			break;
		case MainSceneButton.ToItemPage:
			FlurryController.LogEvent("Main Scene - Clicked to open item page");
			
			mainSceneController.ChangeMainSceneState(MainSceneState.ItemPage);
			break;
		case MainSceneButton.ToGame:
			FlurryController.LogEvent("Main Scene - Clicked to exit item page");
			
			mainSceneController.ChangeMainSceneState(MainSceneState.Normal);
			break;		
		case MainSceneButton.AddCoin:
			FlurryController.LogEvent("Main Scene - Clicked to add coins");
			
			mainSceneController.ChangeMainSceneState(MainSceneState.Purchase);
			break;
		case MainSceneButton.CloseGameHelpPage:
			mainSceneController.setGameHelpPage(false);
			break;
		case MainSceneButton.CloseItemPageHelpPage:
			mainSceneController.setItemHelpPage(false);
			break;
		case MainSceneButton.MoreGame:
			mainSceneController.ChangeMainSceneState(MainSceneState.MoreGame);
			break;
		case MainSceneButton.DebugManyCoin:
			GameController.setCoins(10000);
			mainSceneController.updateCoinDisplay();
			break;
		case MainSceneButton.DebugNoCoin:
			// Takes the saved balance and passes its negative to setCoins, then refreshes the
			// on-screen counter.
			int coinCount = GameController.currentSaveData.coins;
			GameController.setCoins(-coinCount);
			mainSceneController.updateCoinDisplay();
			break;	
		case MainSceneButton.BuyFullVer:
			// Builds the full-version pop-up first, then enters the PopUp state, which raises the
			// blocking page and stops scene touch and camera rotation.
			mainSceneController.buyFullVer();
			mainSceneController.ChangeMainSceneState(MainSceneState.PopUp);
			break;
		}
	}
}
