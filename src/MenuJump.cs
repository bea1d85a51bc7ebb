/*
 * Same Back button to MainMenu, with a hint label at mid-height describing the jump controls.
 */
using UnityEngine;

public class MenuJump : MonoBehaviour {

	void OnGUI() {
		if(GUI.Button(new Rect(10,10,150,100),"Back"))
			Application.LoadLevel("MainMenu");
		
		GUI.Label(new Rect(100,Screen.height/2,100,100),"Touch left side for movement and right to jump");
	}
}
