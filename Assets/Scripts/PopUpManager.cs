/*
 * Shows one of the dialogs listed in dialogInfo and hides the others, either by switching them on
 * and off or by tweening them between display and hide positions. The shorter popUpDisplay
 * overloads fill in no pop-up type, zero coins and easeOutExpo, and any pop-up type and amount are
 * passed on to PopUpDialog.
 */
using UnityEngine;

public class PopUpManager : MonoBehaviour {
	
	public DialogInfo[] dialogInfo;
	
	public PopUpDialog popUpDialog;

	
	private bool[] _isDialogDisplaying;
	
	public float dialogMovementDuringTime=1f;
	
	public void Start(){
		init();
		
		popUpDisplay(PopUpDialogType.HideAll);

		initPopUpDialogRef();

	}
	
	private void init(){
		// Every dialog starts marked as displayed, so the HideAll call in Start really hides each
		// one.
		_isDialogDisplaying = new bool[dialogInfo.Length];
		for(int i=0; i<_isDialogDisplaying.Length; i++){
			_isDialogDisplaying[i]=true;
		}
	}
	
	private void initPopUpDialogRef(){
		popUpDialog.initRef(this);
	}
	
	public void popUpDisplay(PopUpDialogType pudt){
		popUpDisplay(pudt,PopUpType.None, 0, iTween.EaseType.easeOutExpo);
	}
	
	public void popUpDisplay(PopUpDialogType pudt,PopUpType put){
		popUpDisplay(pudt,put, 0, iTween.EaseType.easeOutExpo);
	}
	
	public void popUpDisplay(PopUpDialogType pudt,PopUpType put, int coins){
		popUpDisplay(pudt,put, coins, iTween.EaseType.easeOutExpo);
	}
	
	public void popUpDisplay(PopUpDialogType pudt,PopUpType put, int coins, iTween.EaseType it){
		
		// Only indices 0 and 1 are handled; a dialog type whose integer value is neither shows
		// nothing and hides both.
		for(int i=0; i<2; i++){
			if(i == (int) pudt){
				
				dialogMovement(i,true,it);
				
				_isDialogDisplaying[i] = true;	
				
				if(put != PopUpType.None){
					if(coins>0){
						popUpDialog.displayPopUpScreen(put,coins);
					}else{
						popUpDialog.displayPopUpScreen(put);
					}
				}
				
				dialogInfo[i].isDisplaying = true;
				
			}else{
				
				// Dialogs already hidden are skipped, so no extra tween starts for them.
				if(_isDialogDisplaying[i]){

					// Hiding always eases with easeOutExpo; the caller's ease applies only when
					// showing.
					dialogMovement(i,false,iTween.EaseType.easeOutExpo);
					
					
					dialogInfo[i].isDisplaying = false;
					_isDialogDisplaying[i] = false;
				}
				
			}
		}
		
	}
	
	private void dialogMovement(int i,bool isShow, iTween.EaseType it){
		
		switch(dialogInfo[i].dialogMovementType){
			case DialogMovementType.Hide:
				if(isShow){
					dialogInfo[i].dialogObj.SetActiveRecursively(true);
				}else{
					dialogInfo[i].dialogObj.SetActiveRecursively(false);
				}
				break;
			case DialogMovementType.MoveTo:
				Vector3 pos;
				if (isShow) {
					pos = dialogInfo[i].displayPosition;
				}else{
					pos = dialogInfo[i].hidePosition;
				}
			
				iTween.MoveTo(dialogInfo[i].dialogObj,
					iTween.Hash("x",pos.x, "y",pos.y, "z",pos.z,"islocal",true, 
						"time", dialogMovementDuringTime,"easetype",it));
				break;
		}
		
	}
    
}
