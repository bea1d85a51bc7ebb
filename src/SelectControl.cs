/*
 * Draws a language-specific selection screen with two buttons. The right one clears
 * GameControl.JoystickOn and the left one sets it; both point LoadingSC at "Game" and open the
 * LoadingSC scene. After a press, clean makes later OnGUI calls draw only the fundo backdrop.
 */
using UnityEngine;

public class SelectControl : MonoBehaviour 
{
	//Textura da tela de Seleção
	public Texture2D[] tela;
	public Texture2D[] Bts;
	public AudioClip somClick;
	public bool clean=false;
	public Texture2D[] fundo;
		
	public void OnGUI()
	{
		// Once clean is set, only the backdrop is drawn, because the textures below have been
		// released.
		if(clean)
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundo[GameControl.LanguageNum]);
	
		if(clean)return;
		
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), tela[GameControl.LanguageNum]);
		// Bts holds four textures per language: normal then hover for each button, with normal
		// reused when pressed.
		GUI.skin.button.normal.background=Bts[0+GameControl.LanguageNum*4];
			GUI.skin.button.hover.background=Bts[1+GameControl.LanguageNum*4];
			GUI.skin.button.active.background=Bts[0+GameControl.LanguageNum*4];
		
		if(GUI.Button(new Rect(Screen.width/1.5f,Screen.height/1.12f,Screen.width/5.63f,Screen.height/10.64f),"")
			)
		{
			GameControl.JoystickOn=false;
			LoadingSC.loadLevel="Game";
			GetComponent<AudioSource>().PlayOneShot(somClick);
			// Releases both screen images and Bts entries 0–3 so they are not referenced while the
			// next scene loads.
			tela[0]=null;
			tela[1]=null;
			Bts[0]=null;
			Bts[1]=null;
			Bts[2]=null;
			Bts[3]=null;
			clean=true;
			Application.LoadLevel("LoadingSC");
		}
		
			GUI.skin.button.normal.background=Bts[2+GameControl.LanguageNum*4];
			GUI.skin.button.hover.background=Bts[3+GameControl.LanguageNum*4];
			GUI.skin.button.active.background=Bts[2+GameControl.LanguageNum*4];
		if(GUI.Button(new Rect(Screen.width/6,Screen.height/1.12f,Screen.width/5.63f,Screen.height/10.64f),"")
			)
		{
			GameControl.JoystickOn=true;
			LoadingSC.loadLevel="Game";
			GetComponent<AudioSource>().PlayOneShot(somClick);
			tela[0]=null;
			tela[1]=null;
			Bts[0]=null;
			Bts[1]=null;
			Bts[2]=null;
			Bts[3]=null;
			clean=true;
			Application.LoadLevel("LoadingSC");
		}
	}
}
