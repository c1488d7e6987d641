using UnityEngine;

/// <summary>
/// Base of the objects that receive FingerBegin, FingerMove, FingerEnd and FingerCancel.
/// </summary>
public class GUI3D : MonoBehaviour {
	
}
