/*
 * Turns its object half a degree about its own up axis each physics step, so the turn speed
 * follows the fixed timestep.
 */
using UnityEngine;

[System.Serializable]
public class RotateCar : MonoBehaviour {

	public static Transform target;
	
	private float RotationAngle = 1f;
	private bool rotate = true;
	private float direction = 0.1f;
	
	private Vector3 endPosition = Vector3.zero, startPosition = Vector3.zero;

	float startPosX, endPosX, deltaX;


	void FixedUpdate () 
	
	{

		transform.Rotate(Vector3.up, 0.5f);

	}
	
	
	
}
