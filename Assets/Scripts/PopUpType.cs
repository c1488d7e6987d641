/*
 * Lists six pop-up kinds, from Tapjoy through to None.
 */
using UnityEngine;

public enum PopUpType{
	Tapjoy, DailyBonus, CantConnect, NotEnoughMoney, BuyFullVer, None
}
