/*
 * Runs the map selection screen. Start creates a bottom banner if none is active and a PlayerPrefs
 * key is absent. OnGUI lays two invisible buttons over the map areas and then draws the
 * full-screen background on top; the hit areas still work because clicks go to the buttons
 * regardless of drawing order. The second map opens the level select only when its unlock key is
 * stored, and the back button returns to MainMenu through the loading scene.
 */
using System;
using UnityEngine;

[Serializable]
public class MapLevel2 : MonoBehaviour
{
	public Texture2D[] fundo;
	public Texture2D[] Bts2;
	public Rect theRect;
	private GameControl GC;
	public AudioClip somHover;
	public AudioClip somClick;
	private string lastAction;

	public virtual void Start()
	{
		GC = (GameControl)GameObject.FindGameObjectWithTag("pointsControl").GetComponent("GameControl");
		// The static flag keeps a second banner from being created while one is shown; MainSCamera
		// clears it.
		if (!GameControl.isAdmob)
		{
			if (!PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupnoads"))
			{
				AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter);
				GameControl.isAdmob = true;
			}
		}
	}

	public virtual void OnGUI()
	{
		// GUIStyle.none draws nothing, so only the textures drawn later show where this clickable
		// area is.
		if (GUI.Button(new Rect(Screen.width / 3.16f, Screen.height / 5.7f, Screen.width / 2.76f, Screen.height / 5.1f), new GUIContent(string.Empty, "2"), GUIStyle.none))
		{
			audio.PlayOneShot(somHover);
			GameControl.currentMap = 0;
			LoadingSC.loadLevel = "LevelSelect";
			Application.LoadLevel("LoadingSC");
		}
		if (GUI.Button(new Rect(Screen.width / 3.16f, Screen.height / 2.01f, Screen.width / 2.76f, Screen.height / 5.1f), new GUIContent(string.Empty, "2"), GUIStyle.none))
		{
			audio.PlayOneShot(somHover);
			// Without the key this button opens "maps" through the loading scene and leaves
			// currentMap unchanged.
			if (PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupmap1"))
			{
				GameControl.currentMap = 1;
				LoadingSC.loadLevel = "LevelSelect";
				Application.LoadLevel("LoadingSC");
			}
			else
			{
				LoadingSC.loadLevel = "maps";
				Application.LoadLevel("LoadingSC");
			}
		}
		// fundo holds one background per language, indexed directly by LanguageNum.
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), fundo[GameControl.LanguageNum]);
		if (!PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupmap1"))
		{
			// The lock overlay covers the second map slot only while it is locked. Language images
			// start at index 2 because Bts2[0] and Bts2[1] belong to the back button.
			GUI.DrawTexture(new Rect(Screen.width / 3.18f, Screen.height / 2.19f, Screen.width / 2.7f, Screen.height / 3.79f), Bts2[GameControl.LanguageNum + 2]);
		}
		GUI.skin.button.normal.background = Bts2[0];
		GUI.skin.button.hover.background = Bts2[1];
		GUI.skin.button.active.background = Bts2[0];
		// Screen.width / 70 is integer division, e.g. 1280 / 70 = 18 px.
		if (GUI.Button(new Rect(Screen.width / 70, Screen.height / 45, Screen.width / 6.49f, Screen.height / 5.35f), new GUIContent(string.Empty, "2")))
		{
			audio.PlayOneShot(somHover);
			LoadingSC.loadLevel = "MainMenu";
			Application.LoadLevel("LoadingSC");
		}
		// Uses the same once-per-repaint tooltip comparison as the main menu, here with tooltip
		// "2".
		if (Event.current.type == EventType.Repaint && lastAction != GUI.tooltip)
		{
			if (GUI.tooltip != string.Empty)
			{
				audio.PlayOneShot(somHover);
			}
			lastAction = GUI.tooltip;
		}
	}

	public MapLevel2()
	{
		lastAction = string.Empty;
	}
}
