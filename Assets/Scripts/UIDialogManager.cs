using UnityEngine;

public class UIDialogManager : MonoBehaviour {
	
	public DialogInfo[] dialogInfo;
	
	public float dialogMovementDuringTime=1f;
	
	private bool[] _isDialogDisplaying;
	
	/// <summary>
	/// Every slot starts as shown, so the first call puts every dialog in its place. Done on first
	/// use, since another Start may show a dialog before this one's Start runs.
	/// </summary>
	private void init(){
		_isDialogDisplaying = new bool[dialogInfo.Length];
		for(int i=0; i<_isDialogDisplaying.Length; i++){
			_isDialogDisplaying[i]=true;
		}
	}
	
	/// <summary>
	/// Shows the dialog whose index is dt and hides every other; HideAll hides them all.
	/// </summary>
	public void dialogDisplay(DialogType dt){
		if(_isDialogDisplaying == null){
			init();
		}
		
		for(int i=0; i<dialogInfo.Length; i++){
			if(i == (int) dt){
				dialogMovement(i,true);
				_isDialogDisplaying[i] = true;
				dialogInfo[i].isDisplaying = true;
			}else if(_isDialogDisplaying[i]){
				// Dialogs already hidden are not moved again.
				dialogMovement(i,false);
				_isDialogDisplaying[i] = false;
				dialogInfo[i].isDisplaying = false;
			}
		}
	}
	
	private void dialogMovement(int i,bool isShow){
		
		switch(dialogInfo[i].dialogMovementType){
			case DialogMovementType.Hide:
				dialogInfo[i].dialogObj.SetActiveRecursively(isShow);
				break;
			case DialogMovementType.MoveTo:
				Vector3 pos = isShow ? dialogInfo[i].displayPosition : dialogInfo[i].hidePosition;
				
				iTween.MoveTo(dialogInfo[i].dialogObj,
					iTween.Hash("x",pos.x, "y",pos.y, "z",pos.z,"islocal",true, 
						"time", dialogMovementDuringTime,"easetype",iTween.EaseType.easeOutExpo));
				break;
		}
		
	}
	
}
