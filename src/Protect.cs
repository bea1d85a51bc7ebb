using UnityEngine;
using System.Security.Cryptography;

public class Protect : MonoBehaviour
{
	public Texture2D fundo;
	public string[] pws;
	public string[] user;
	public GUISkin Style1;
	public string stringToEdit;
	public string stringToEdit2;
	private bool showWrong;
	public void OnGUI()
    {
    	GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundo);
		// Make a group on the center of the screen
		GUI.BeginGroup (new Rect (Screen.width / 2 - 250 , Screen.height / 2 - 150, 500, 250));
		// All rectangles are now adjusted to the group. (0,0) is the topleft corner of the group.
		
		// We'll make a box so you can see where the group is on-screen.
		GUI.Box (new Rect (0,0,500,250),"");
		GUI.Box (new Rect (0,0,500,250),"");
		GUI.Label(new Rect(128,81,400,50),"Please login to gain access to the game.");
		GUI.Label(new Rect(156,118,400,50),"Login:");
		GUI.Label(new Rect(130,152,400,50),"Password:");
			stringToEdit = GUI.TextField(new Rect(194, 120,100,20), stringToEdit, 25);
			stringToEdit2 = GUI.PasswordField(new Rect(194, 154, 100, 20), stringToEdit2, "*"[0], 25);
		if(GUI.Button(new Rect(210, 190, 60, 20),"LOGIN"))
				if(verify()) Application.LoadLevel("logo");
		else showWrong=true;
		if(showWrong)
			GUI.Label(new Rect(131,220,400,50),"Wrong password or username try again.");
        GUI.skin=Style1;                      
		GUI.Label(new Rect(175,26,400,50),"Dare Up!    v1.0");
		GUI.EndGroup ();
    }
    
    public bool verify()
    {
    	int i=0;
    	bool painted=false;
    	for( i=0;i<25;i++)
			{
				if(stringToEdit==user[i]&&stringToEdit2==pws[i])painted=true;
			}
		
		return painted;
    }
}
