/*
 * Names dialog kinds to show or hide, and how a dialog moves.
 */
using UnityEngine;

public enum DialogType
{
	ItemPage,
	GameDialog,
	HideAll,
}

public enum DialogMovementType
{
	MoveTo,
	Hide
}
