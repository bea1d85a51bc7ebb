/*
 * Enables the animation component only while the main camera is within 300 units and disables it
 * beyond that; at exactly 300 the current state is kept.
 */
using UnityEngine;

public class AnimationClose : MonoBehaviour {
	
	private Transform camSet;
	// Use this for initialization
	void Start () {
		// Cached once, so a main camera must exist when Start runs.
		camSet=Camera.main.transform;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		float dist=0;
		if(!animation.enabled){
			dist=Vector3.Distance(camSet.position,transform.position);
			if(dist<300){
				animation.enabled = true;
			}
		}else{
			dist=Vector3.Distance(camSet.position,transform.position);
			if(dist>300){
				animation.enabled = false;
			}
		}
	}
}
