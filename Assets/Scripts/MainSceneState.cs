/*
 * Lists main scene states; ItemPageController requests Warning when coins fall short.
 */
using UnityEngine;

public enum MainSceneState{
	Normal, ItemPage, PopUp, Purchase, BuyAd, Warning, MoreGame
}
