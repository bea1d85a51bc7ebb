/*
 * Shows the main menu, whose four image buttons lead to other scenes, once a persistent object
 * tagged "pointsControl" is known to exist. Start sends the game to scene 0 when that object is
 * missing. Otherwise it spawns the "Homem" and "Fundo" prefabs, swaps the object's AudioSource to
 * musicClip unless the playing clip is named "intro", and removes an active banner. OnGUI rewrites
 * the shared GUI.skin button backgrounds just before each Button call, so each assignment must
 * stay directly above its button. Hover sounds come from comparing GUI.tooltip between repaints.
 */
using System;
using UnityEngine;

[Serializable]
public class MainSCamera : MonoBehaviour
{
	public Texture2D fundo;
	public Texture2D[] Menu;
	private AudioSource Music;
	public AudioClip musicClip;
	private GameControl GC;
	public AudioClip somHover;
	public AudioClip somClick;
	private string lastAction;
	public Rect theRect;

	public MainSCamera()
	{
		// Starting empty means no hover sound plays until a button's tooltip first appears.
		lastAction = string.Empty;
	}

	public virtual void Start()
	{
		// Both GetComponent lookups below dereference this object, so the scene falls back to
		// scene 0 instead of running them.
		if (!GameObject.FindGameObjectWithTag("pointsControl"))
		{
			Application.LoadLevel(0);
		}
		else
		{
			Instantiate(Resources.Load("Homem"));
			Instantiate(Resources.Load("Fundo"));
			Music = (AudioSource)GameObject.FindGameObjectWithTag("pointsControl").GetComponent("AudioSource");
			GC = (GameControl)GameObject.FindGameObjectWithTag("pointsControl").GetComponent("GameControl");
			// A clip named "intro" keeps playing untouched; any other clip is stopped and replaced
			// at full volume.
			if (Music.clip.name != "intro")
			{
				Music.Stop();
				Music.volume = 1f;
				Music.clip = musicClip;
				Music.Play();
			}
			// The static flag is shared with MapLevel2, which sets it when it creates a banner, so
			// clearing it here lets that screen create one again.
			if (GameControl.isAdmob)
			{
				AdMobAndroid.destroyBanner();
				GameControl.isAdmob = false;
			}
		}
	}

	public virtual void OnGUI()
	{
		// The background covers width/1.31 of the screen, e.g. 1000 px on a 1310 px screen.
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width / 1.31f, Screen.height), fundo);
		// Menu holds six textures per language for the first three buttons, as normal/hover pairs;
		// LanguageNum 1 selects indices 6 to 11. Hover and active share one texture.
		GUI.skin.button.normal.background = Menu[0 + 6 * GameControl.LanguageNum];
		GUI.skin.button.hover.background = Menu[1 + 6 * GameControl.LanguageNum];
		GUI.skin.button.active.background = Menu[1 + 6 * GameControl.LanguageNum];
		// Every button carries tooltip "1", so sliding straight from one button to another without
		// a repaint over empty space plays no second hover sound.
		if (GUI.Button(new Rect(Screen.width / 11.05f, Screen.width / 5.14f, Screen.width / 3.27f, Screen.height / 6.36f), new GUIContent(string.Empty, "1")))
		{
			// The Player-tagged object is destroyed before the loading scene is told to open
			// "MapSelect".
			UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("Player"));
			audio.PlayOneShot(somClick);
			LoadingSC.loadLevel = "MapSelect";
			Application.LoadLevel("LoadingSC");
		}
		GUI.skin.button.normal.background = Menu[2 + 6 * GameControl.LanguageNum];
		GUI.skin.button.hover.background = Menu[3 + 6 * GameControl.LanguageNum];
		GUI.skin.button.active.background = Menu[3 + 6 * GameControl.LanguageNum];
		if (GUI.Button(new Rect(Screen.width / 11.05f, Screen.width / 3.1f, Screen.width / 3.27f, Screen.height / 6.36f), new GUIContent(string.Empty, "1")))
		{
			audio.PlayOneShot(somClick);
			Application.LoadLevel("options");
		}
		GUI.skin.button.normal.background = Menu[4 + 6 * GameControl.LanguageNum];
		GUI.skin.button.hover.background = Menu[5 + 6 * GameControl.LanguageNum];
		GUI.skin.button.active.background = Menu[5 + 6 * GameControl.LanguageNum];
		if (GUI.Button(new Rect(Screen.width / 11.05f, Screen.width / 2.22f, Screen.width / 3.27f, Screen.height / 6.36f), new GUIContent(string.Empty, "1")))
		{
			audio.PlayOneShot(somClick);
			Application.LoadLevel("credits");
		}
		// The fourth button uses two textures per language starting at 12, so LanguageNum 1 gives
		// 14 and 15.
		GUI.skin.button.normal.background = Menu[12 + 2 * GameControl.LanguageNum];
		GUI.skin.button.hover.background = Menu[13 + 2 * GameControl.LanguageNum];
		GUI.skin.button.active.background = Menu[13 + 2 * GameControl.LanguageNum];
		if (GUI.Button(new Rect(Screen.width / 1.45f, Screen.width / 40.3f, Screen.width / 3.27f, Screen.height / 6.36f), new GUIContent(string.Empty, "1")))
		{
			audio.PlayOneShot(somClick);
			Application.LoadLevel("specials");
		}
		// The check runs only on Repaint, so the tooltip is compared once per frame. Storing the
		// empty tooltip as well makes leaving and re-entering a button play the sound again.
		if (Event.current.type == EventType.Repaint && lastAction != GUI.tooltip)
		{
			if (GUI.tooltip != string.Empty)
			{
				audio.PlayOneShot(somHover);
			}
			lastAction = GUI.tooltip;
		}
	}
}
