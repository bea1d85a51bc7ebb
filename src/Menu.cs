/*
 * Immediate-mode screen with a Back button to the MainMenu scene and a touch-control hint for
 * rotating.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	void OnGUI() {
		if(GUI.Button(new Rect(10,10,150,100),"Back"))
			Application.LoadLevel("MainMenu");
		
		GUI.Label(new Rect(Screen.width/2,Screen.height/5,200,200),"Touch left side for movement and right to rotate");
	}
}
