using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends FingerBegin to the object a touch begins on, then FingerMove and FingerEnd while the
/// finger stays within errorAssist pixels of where it began, or FingerCancel once it leaves.
/// </summary>
public class FingerManager : MonoBehaviour {
	
	public Camera cam;
	
	public float errorAssist = 30f;
	
	private Dictionary<int, FingerTouch> _fingers = new Dictionary<int, FingerTouch>();
	
	void Start(){
		if(cam == null){
			cam = GetComponent<Camera>();
		}
	}
	
	// A finger pressed while the manager was off is not followed after it comes back on.
	void OnDisable(){
		_fingers.Clear();
	}
	
	void Update(){
		foreach(Touch touch in Input.touches){
			// A receiver may have turned this manager off.
			if(!enabled){
				break;
			}
			if(touch.phase == TouchPhase.Began){
				_fingers.Remove(touch.fingerId);
				RaycastHit hit;
				if(Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit, Mathf.Infinity, cam.cullingMask)){
					FingerTouch ft = new FingerTouch();
					ft.hitObject = hit.collider.gameObject;
					ft.startPosition = touch.position;
					_fingers[touch.fingerId] = ft;
					send(touch, ft, "FingerBegin");
				}
				continue;
			}
			
			FingerTouch fingerTouch;
			if(!_fingers.TryGetValue(touch.fingerId, out fingerTouch)){
				continue;
			}
			
			if(touch.phase == TouchPhase.Canceled
				|| Vector2.Distance(touch.position, fingerTouch.startPosition) > errorAssist){
				_fingers.Remove(touch.fingerId);
				send(touch, fingerTouch, "FingerCancel");
			}else if(touch.phase == TouchPhase.Ended){
				_fingers.Remove(touch.fingerId);
				send(touch, fingerTouch, "FingerEnd");
			}else{
				send(touch, fingerTouch, "FingerMove");
			}
		}
	}
	
	private void send(Touch touch, FingerTouch ft, string message){
		ft.fingerId = touch.fingerId;
		ft.position = touch.position;
		ft.deltaPosition = touch.deltaPosition;
		ft.phase = touch.phase;
		
		// The object may have been destroyed since the finger went down.
		if(ft.hitObject != null){
			ft.hitObject.SendMessage(message, ft, SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
