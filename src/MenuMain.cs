/*
 * Draws a centred column of buttons, each loading one control-setup scene; sizes and spacing are
 * fractions of the screen, so the layout scales with resolution.
 */
using UnityEngine;

public class MenuMain : MonoBehaviour {

	void OnGUI() {
		int startX = Screen.width/2;
		int startY = Screen.height/5;
		int wButton = Screen.width/3;
		int hButton = Screen.height/12;
		
		int addY = Screen.height/10;
		// Shift left by half a button width so the column is centred on the screen.
		startX -= wButton/2;

		if(GUI.Button(new Rect(startX,startY,wButton,hButton),"Camera Relative Setup")){
			Application.LoadLevel("CameraRelativeSetup");
		}
		if(GUI.Button(new Rect(startX,startY+addY,wButton,hButton),"First Person Setup")){
			Application.LoadLevel("FirstPersonSetup");
		}
		
		// From here startY advances before each button, so each button sits one addY below the
		// last: at height 1200, buttons land at y 240, 360, 480, 600, 720 and 840.
		startY += addY;
		if(GUI.Button(new Rect(startX,startY+addY,wButton,hButton),"First Person Setup No BG")){
			Application.LoadLevel("FirstPersonSetupNoBG");
		}
		
		startY += addY;
		if(GUI.Button(new Rect(startX,startY+addY,wButton,hButton),"FPS No Sticks Visible")){
			Application.LoadLevel("FirstPersonSetupNoSticksVisible");
		}
		
		startY += addY;
		if(GUI.Button(new Rect(startX,startY+addY,wButton,hButton),"Player Relative Setup")){
			Application.LoadLevel("PlayerRelativeSetup");
		}
		startY += addY;
		if(GUI.Button(new Rect(startX,startY+addY,wButton,hButton),"SidescrollSetup Setup")){
			Application.LoadLevel("SidescrollSetup");
		}	

	}
}
