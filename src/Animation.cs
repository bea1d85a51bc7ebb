/*
 * Plays a random flip every five seconds from a coroutine and falls back to the idle clip whenever
 * nothing is playing.
 */
using UnityEngine;
using System.Collections;

public class Animation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Ani());
	}
	
	IEnumerator Ani () {
		while(true){
			yield return new WaitForSeconds(5);
			// Range(0,6) gives 0 to 5: 0 plays BackFlipP, 2 or 3 plays FrontFlip, and 5 plays
			// RollLeft.
			var test = Random.Range(0,6);
			if(test < 1){
				animation.CrossFade("BackFlipP");
			} 
			if(test > 1 && test < 4){
				animation.CrossFade("FrontFlip");
			} 
			if(test > 4 && test < 6){
				animation.CrossFade("RollLeft");
			} 
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(!animation.isPlaying)
			animation.CrossFade("idle");
		return;
	}
}
