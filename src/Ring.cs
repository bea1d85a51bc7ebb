/*
 * Sits on each ring trigger of a ring path and counts the ring in GameController.rings once, when
 * the player flies through it.
 */
using UnityEngine;

public class Ring : MonoBehaviour {
	
	private bool passed;
	
	void OnTriggerEnter (Collider other) {
		if(passed || other.tag != "Player")
			return;
		passed = true;
		GameController.rings++;
	}
}
