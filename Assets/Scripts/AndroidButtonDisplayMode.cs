/*
 * Lists four Android button display modes: Hide, Move, HideForFree and HideForPay.
 */
using UnityEngine;

public enum AndroidButtonDisplayMode{
	Hide, Move, HideForFree, HideForPay
}
