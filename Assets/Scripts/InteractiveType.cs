/*
 * Lists six interactive types: Head, LHand, RHand, LFoot, RFoot and Body.
 */
using UnityEngine;

public enum InteractiveType{
	Head, LHand, RHand, LFoot, RFoot, Body
}
