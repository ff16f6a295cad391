/*
 * Each LateUpdate places the camera distance units behind the target along a damped copy of the
 * target's yaw, eases its height toward the target's height plus height, and aims it at the
 * target. Running after Update means it uses the target's final position for the frame.
 */
using UnityEngine;

public class followTargetCar : MonoBehaviour {
	public Transform target;
    public int carIndex;
	private Vector3 pos;
	public float distance = 4.0f;
	public float height = 1.5f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	// Use this for initialization
	void Start () 
	{
	
	}

	void LateUpdate () 
	{
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		pos = transform.position;
		pos.y = currentHeight;
		transform.position = pos;
		
		// Always look at the target
		transform.LookAt (target);
	}
}
