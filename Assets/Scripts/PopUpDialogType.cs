/*
 * Lists pop-up dialog types, with HideAll alongside Purchase and PopUp.
 */
using UnityEngine;

public enum PopUpDialogType{
	Purchase, PopUp, HideAll
}
