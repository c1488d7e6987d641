using UnityEngine;

/// <summary>
/// What a touch receiver gets from FingerManager: the touch of this frame, the object it began on
/// and where it began.
/// </summary>
public class FingerTouch {
	
	public int fingerId;
	public Vector2 position;
	public Vector2 deltaPosition;
	public TouchPhase phase;
	public GameObject hitObject;
	public Vector2 startPosition;
	
}
