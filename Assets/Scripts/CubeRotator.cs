/*
 * Turns this object about its local forward axis by speed degrees per second each frame, and
 * togglePauseRotation switches between spinning and stopped.
 */
using UnityEngine;
 
public class CubeRotator : MonoBehaviour
{
    private Transform cube;
    public float speed=15f;
	
	private bool shouldRotate=true;
	
    void Start()
    {
        cube = GetComponent<Transform>();
    }
    void Update()
    {
		if(shouldRotate){
			cube.Rotate(Vector3.forward, Time.deltaTime * speed);
		}
    }
	
	public void togglePauseRotation(){
		Debug.Log("toggle pause");
		shouldRotate=!shouldRotate;
	}
}
