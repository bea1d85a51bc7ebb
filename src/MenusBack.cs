/*
 * Draws a language-specific backdrop with a back button for secondary screens. When optionsSC is
 * set, it also shows option controls: joystick on/off, music mute/unmute and sound-effect
 * mute/unmute. Music state lives on the AudioSource of the "pointsControl" object. Joystick and
 * sound-effect state are static GameControl flags. Each pair of buttons marks the current choice
 * by replacing the selected button's normal background with its hover texture.
 */
using System;
using UnityEngine;

[Serializable]
public class MenusBack : MonoBehaviour
{
	public Texture2D[] tela;
	public AudioClip somHover;
	public AudioClip somClick;
	private string lastAction;
	public Texture2D[] Bts;
	public Texture2D[] Bts2;
	public bool optionsSC;
	private AudioSource Musics;
	private GameControl Sfx;
	public Rect theRect;

	public MenusBack()
	{
		lastAction = string.Empty;
	}

	public virtual void Start()
	{
		if (!GameObject.FindGameObjectWithTag("pointsControl"))
		{
			Application.LoadLevel(0);
		}
		else
		{
			// Musics is assigned only on option screens, matching OnGUI, which reads Musics.mute
			// only inside its optionsSC branch.
			if (optionsSC)
			{
				Musics = (AudioSource)GameObject.FindGameObjectWithTag("pointsControl").GetComponent("AudioSource");
				Sfx = (GameControl)GameObject.FindGameObjectWithTag("pointsControl").GetComponent("GameControl");
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), tela[GameControl.LanguageNum]);
		if (optionsSC)
		{
			// Bts2 holds ten language-specific textures per language, offset by LanguageNum * 10.
			// The panel is 6 or 7 in each block, so LanguageNum 1 gives 16 or 17.
			if (GameControl.JoystickOn)
			{
				GUI.DrawTexture(new Rect(Screen.width / 2.31f, Screen.height / 6.91f, Screen.width / 2.6f, Screen.height / 1.29f), Bts2[7 + GameControl.LanguageNum * 10]);
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width / 2.31f, Screen.height / 6.91f, Screen.width / 2.6f, Screen.height / 1.29f), Bts2[6 + GameControl.LanguageNum * 10]);
			}
			GUI.skin.button.normal.background = Bts2[0 + GameControl.LanguageNum * 10];
			GUI.skin.button.hover.background = Bts2[1 + GameControl.LanguageNum * 10];
			GUI.skin.button.active.background = Bts2[0 + GameControl.LanguageNum * 10];
			// When the joystick is off, the button that turns it off shows its hover texture as
			// highlighted.
			if (!GameControl.JoystickOn)
			{
				GUI.skin.button.normal.background = Bts2[1 + GameControl.LanguageNum * 10];
			}
			if (GUI.Button(new Rect(Screen.width / 5.4f, Screen.height / 2.86f, Screen.width / 4.7f, Screen.height / 8.41f), string.Empty))
			{
				GameControl.JoystickOn = false;
				audio.PlayOneShot(somHover);
			}
			GUI.skin.button.normal.background = Bts2[8 + GameControl.LanguageNum * 10];
			GUI.skin.button.hover.background = Bts2[9 + GameControl.LanguageNum * 10];
			GUI.skin.button.active.background = Bts2[8 + GameControl.LanguageNum * 10];
			if (GameControl.JoystickOn)
			{
				GUI.skin.button.normal.background = Bts2[9 + GameControl.LanguageNum * 10];
			}
			if (GUI.Button(new Rect(Screen.width / 5.4f, Screen.height / 4.57f, Screen.width / 4.7f, Screen.height / 8.41f), string.Empty))
			{
				GameControl.JoystickOn = true;
				audio.PlayOneShot(somHover);
			}
			GUI.skin.button.normal.background = Bts2[2];
			GUI.skin.button.hover.background = Bts2[3];
			GUI.skin.button.active.background = Bts2[2];
			// The mute button uses Bts2[2] and Bts2[3] without a language offset and shows [3]
			// while music is muted. This overrides the normal background set just above.
			if (!Musics.mute)
			{
				GUI.skin.button.normal.background = Bts2[2];
			}
			else
			{
				GUI.skin.button.normal.background = Bts2[3];
			}
			if (GUI.Button(new Rect(Screen.width / 3.51f, Screen.height / 1.75f, Screen.width / 9.58f, Screen.height / 7.21f), string.Empty))
			{
				audio.PlayOneShot(somClick);
				Musics.mute = true;
			}
			// GameControl.Sfx true goes with this component's own AudioSource being muted, as the
			// click handler below sets both together. That handler plays no click sound.
			if (!GameControl.Sfx)
			{
				GUI.skin.button.normal.background = Bts2[2];
			}
			else
			{
				GUI.skin.button.normal.background = Bts2[3];
			}
			if (GUI.Button(new Rect(Screen.width / 3.51f, Screen.height / 1.28f, Screen.width / 9.58f, Screen.height / 7.21f), string.Empty))
			{
				GameControl.Sfx = true;
				audio.mute = true;
			}
			// The unmute buttons sit left of the mute buttons and use Bts2[4] and Bts2[5], showing
			// [5] while the sound is on.
			GUI.skin.button.normal.background = Bts2[4];
			GUI.skin.button.hover.background = Bts2[5];
			GUI.skin.button.active.background = Bts2[4];
			if (Musics.mute)
			{
				GUI.skin.button.normal.background = Bts2[4];
			}
			else
			{
				GUI.skin.button.normal.background = Bts2[5];
			}
			if (GUI.Button(new Rect(Screen.width / 5.49f, Screen.height / 1.75f, Screen.width / 9.58f, Screen.height / 7.21f), string.Empty))
			{
				audio.PlayOneShot(somClick);
				Musics.mute = false;
			}
			if (GameControl.Sfx)
			{
				GUI.skin.button.normal.background = Bts2[4];
			}
			else
			{
				GUI.skin.button.normal.background = Bts2[5];
			}
			if (GUI.Button(new Rect(Screen.width / 5.49f, Screen.height / 1.28f, Screen.width / 9.58f, Screen.height / 7.21f), string.Empty))
			{
				audio.PlayOneShot(somClick);
				GameControl.Sfx = false;
				audio.mute = false;
			}
		}
		// The back button is drawn on every screen using this script and loads MainMenu directly,
		// without the loading scene.
		GUI.skin.button.normal.background = Bts[0];
		GUI.skin.button.hover.background = Bts[1];
		GUI.skin.button.active.background = Bts[0];
		if (GUI.Button(new Rect(Screen.width / 70, Screen.height / 45, Screen.width / 6.49f, Screen.height / 5.35f), new GUIContent(string.Empty, "2")))
		{
			audio.PlayOneShot(somHover);
			Application.LoadLevel("MainMenu");
		}
		if (Event.current.type == EventType.Repaint && lastAction != GUI.tooltip)
		{
			if (GUI.tooltip != string.Empty)
			{
				audio.PlayOneShot(somHover);
			}
			lastAction = GUI.tooltip;
		}
	}

	/// <summary>
	/// Returns 1 for true and 0 for false.
	/// </summary>
	public virtual int BooltoInt(bool value)
	{
		int result;
		if (value)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}
}
