/*
 * Lists main scene buttons, including help, navigation, coin, debug and full-version entries.
 */
using UnityEngine;

public enum MainSceneButton{
	GameHelp, ItemPageHelp, ToItemPage, ToGame, AddCoin, 
	CloseGameHelpPage, CloseItemPageHelpPage, 
	DebugManyCoin, DebugNoCoin, MoreGame,
	BuyFullVer
}
