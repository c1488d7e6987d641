using UnityEngine;

/// <summary>
/// On the camera: while turned on, a one-finger horizontal drag orbits it about target.
/// </summary>
public class TouchOrbit : MonoBehaviour {
	
	public Transform target;
	
	// Degrees per pixel of drag.
	public float xSpeed = 0.5f;
	
	private bool _canRotate = false;
	
	public void enableCamRotate(){
		_canRotate = true;
	}
	
	public void disableCamRotate(){
		_canRotate = false;
	}
	
	void LateUpdate(){
		if(!_canRotate || Input.touchCount != 1){
			return;
		}
		Touch touch = Input.touches[0];
		if(touch.phase != TouchPhase.Moved){
			return;
		}
		
		float angle = touch.deltaPosition.x * xSpeed;
		
		if(target != null){
			// Turns the offset from the target about the y axis by the same angle, so the camera
			// keeps facing it.
			Vector3 offset = transform.position - target.position;
			float rad = angle * Mathf.Deg2Rad;
			float cos = Mathf.Cos(rad);
			float sin = Mathf.Sin(rad);
			transform.position = target.position + new Vector3(offset.x*cos + offset.z*sin, offset.y, offset.z*cos - offset.x*sin);
		}
		transform.Rotate(Vector3.up, angle);
	}
	
}
