/*
 * One dialog's object and the local positions UIDialogManager moves it between.
 */
using UnityEngine;

[System.Serializable]
public class DialogInfo {
	
	public GameObject dialogObj;
	public Vector3 displayPosition;
	public Vector3 hidePosition;
	public DialogMovementType dialogMovementType;
	public bool isDisplaying;
	
}
