/*
 * Lists pop-up button kinds: OK, ToPurchase and ToBuyFullVerison.
 */
using UnityEngine;

public enum PopUpBtnType{
	OK, ToPurchase, ToBuyFullVerison
}
