/*
 * Keeps a camera behind and above a target, damping its yaw and height, and can swing it sideways
 * away from nearby walls. A target tagged JustLook is only looked at, and nothing moves unless
 * Time.timeScale is 1.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public  float angle;
	public float toAngle;
	public bool useAngle;
	public float upCamera;
	public bool cameraPause ;
	private Transform bufferCamera;


	public virtual void LateUpdate () {
	
		// Searches each frame until a target exists; a JustLook object wins over Player because it
		// is assigned last.
		if (!target) {
			if (GameObject.FindGameObjectWithTag("Player"))
				target =GameObject.FindGameObjectWithTag ("Player").transform;
			
			if (GameObject.FindGameObjectWithTag("JustLook"))
				target =GameObject.FindGameObjectWithTag ("JustLook").transform;
			
		}
		else {
			
			
			if (target.tag != "JustLook" && Time.timeScale ==1)//Constant View
			{
			RaycastHit hit;
			if(useAngle)
			{
			
				// A hit d units to the left gives toAngle d-45, and one to the right gives 45-d; a
				// wall 15 units left gives -30. A right hit overrides a left one.
				if(Physics.Raycast(transform.position,-transform.right,out hit,45))
				{
					if( hit.distance > 0)
					toAngle = -45+hit.distance;
						else
							toAngle = 0;
				}
				if(Physics.Raycast(transform.position,transform.right,out hit,45))
				{
					if(hit.distance > 0)
					toAngle = -(-45+hit.distance);
		
					else
						toAngle = 0;
				}
				
				angle = Mathf.Lerp(angle, toAngle, Time.deltaTime);
			}
			float wantedRotationAngle = target.eulerAngles.y+angle; 
			float wantedHeight = target.position.y + height;
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			
			// Damping is scaled by Time.maximumDeltaTime, a fixed setting, so the catch-up rate
			// per frame does not follow frame time.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.maximumDeltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.maximumDeltaTime);
			
			var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			
			// Places the camera distance units behind the target along the damped yaw, then
			// replaces its height.
			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;
			
			transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
			
			
			
			transform.LookAt(target);
			
			}
			
			if(target.tag == "JustLook" && Time.timeScale ==1)
				transform.LookAt(target);
		}
		
	}
	

}
