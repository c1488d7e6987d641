/*
 * Forwards a finger press on this 3D button to its pop-up dialog as its PopUpBtnType; release and
 * cancel do nothing.
 */
using UnityEngine;

public class PopUpBtn : GUI3D {
	
	public PopUpDialog popUpDialog;
	
	public PopUpBtnType popUpBtnType;
	

	void FingerBegin(FingerTouch fingerTouch){	
		ClickButton();
	}	
	
	void ClickButton(){
		popUpDialog.clickOK(popUpBtnType);
	}
	
	void FingerEnd(FingerTouch fingerTouch){
		touchEndAction();
	}
	
	private void touchEndAction(){

	}
	
	void FingerCancel(){
		if(!Application.isEditor){
		}
	}

}
