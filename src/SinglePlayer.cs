/*
 * Draws a centered Restart button at the top that reloads scene Game.
 */
using UnityEngine;
using System;

[Serializable]
public class SinglePlayer : MonoBehaviour {

	public virtual void OnGUI () {
	
		if (GUI.Button (new Rect(Screen.width/2-50, 0, 100, 20), "Restart"))
			Application.LoadLevel("Game");
	}
}
