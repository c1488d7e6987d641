/*
 * Fills and shows the single pop-up panel. displayPopUpScreen resets the click guard, writes the
 * title and amount texts for the pop-up type, and activates only the child panel whose index
 * equals that type's integer value. Its buttons report through clickOK, which hides the pop-ups
 * through the PopUpManager handed over by initRef and returns the main scene to its stored state
 * or moves it to Purchase.
 */
using UnityEngine;

public class PopUpDialog : MonoBehaviour {
	
	public TextMesh titleText;
	
	public TextMesh dailyBonusTips;
	
	public GameObject[] popUpTypeDialog;
	
	private PopUpManager popUpManager;
	
	private PopUpType popUpType;
	
	public MainSceneController mainSceneController;
	
	/// <summary>
	/// Set after an OK or ToPurchase press, so repeat taps are ignored until the next
	/// displayPopUpScreen.
	/// </summary>
	private bool _isClicked;
	
	public TextMesh dailyBonusDisplay;
	public TextMesh tapjoySusscesDisplay;
	
	void Start(){
		initRef();	
	}
	
	void initRef(){
	}
	
	
	public void displayPopUpScreen(PopUpType pt){
		displayPopUpScreen(pt, 0);
	}
	public void displayPopUpScreen(PopUpType pt, int coins){
		
		_isClicked=false;
		
		updateDialogInfo(pt,coins);
		
		// Walks exactly five panels, so popUpTypeDialog needs at least five entries in the same
		// order as PopUpType.
		for(int i=0; i<5; i++){
			if(i == (int) pt){
				popUpTypeDialog[i].SetActiveRecursively(true);
			}else{
				popUpTypeDialog[i].SetActiveRecursively(false);
			}
		}
		
	}
	
	public void updateDialogInfo(PopUpType pt, int coins){
		
		switch(pt){
		case PopUpType.CantConnect:
			titleText.text = string.Empty;
			break;
		case PopUpType.NotEnoughMoney:
			titleText.text = "You've not enough\nPet Points";
			break;
			
		case PopUpType.DailyBonus:
			titleText.text = "Daily Bonus";
			dailyBonusDisplay.text = coins.ToString();
			// The tip text follows checkExtraBonus, the same check that chooses the daily amount.
			if(GameController.checkExtraBonus()){
				dailyBonusTips.text = "*Come Back Tomorrow \n  for EXTRA BONUS!";
			}else{
				dailyBonusTips.text = "*Come Back Tomorrow \n  for Daily Bonus!";
			}
			break;
			
		case PopUpType.Tapjoy:
			titleText.text = "You've got";
			tapjoySusscesDisplay.text = coins.ToString();
			break;
		case PopUpType.BuyFullVer:
			titleText.text = string.Empty;
			break;
		}
	}
	
	public void clickOK(PopUpBtnType pubt){
		
		if(!_isClicked){
			switch(pubt){
			case PopUpBtnType.OK:
				Debug.Log("click ok button");
				popUpManager.popUpDisplay(PopUpDialogType.HideAll);
				mainSceneController.changeBackToPreviousState();
				
				_isClicked = true;
				break;
			case PopUpBtnType.ToPurchase:
				
				mainSceneController.ChangeMainSceneState(MainSceneState.Purchase);
				
				_isClicked=true;
				break;	
			case PopUpBtnType.ToBuyFullVerison:
				toBuyFullVer();
				break;
			}
		}
	}
	
	public void toBuyFullVer(){
		Application.OpenURL("https://market.android.com/details?id=com.example.petgame_android_pay");
	}
	
	public void initRef(PopUpManager pum){
		popUpManager = pum;
	}
	
	public void closePopUpDialog(){
		
		popUpManager.popUpDisplay(PopUpDialogType.HideAll);
		
	}
	

}
