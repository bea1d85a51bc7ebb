/*
 * Asks for a player name, starting from the one stored in PlayerPrefs if present. It keeps only
 * ASCII letters and digits, then saves the name, copies it to GameControl.userName and loads
 * MainMenu.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

[Serializable]
public class Name : MonoBehaviour
{
	public Texture2D logo;
	public GUISkin skin;
	private string stringToEdit;

	public Name()
	{
		stringToEdit = "SemNome";
	}

	public virtual void Start()
	{
		if (PlayerPrefs.HasKey("PlayerName"))
		{
			stringToEdit = PlayerPrefs.GetString("PlayerName");
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = skin;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 206.5f, 50f, 413f, 112f), logo);
		GUI.Label(new Rect(Screen.width / 2 - 75, 200, 170f, 40f), "Coloque seu nome:");
		// The text field caps input at 25 characters.
		stringToEdit = GUI.TextField(new Rect(Screen.width / 2 - 50, 240, 100f, 20f), stringToEdit, 25);
		// Filtering runs every OnGUI call, so disallowed characters vanish as they are typed; "Ana
		// Maria!" becomes "AnaMaria".
		stringToEdit = Regex.Replace(stringToEdit, "[^a-zA-Z0-9]", string.Empty);
		if (GUI.Button(new Rect(Screen.width / 2 - 50, 280, 100f, 40f), "Continuar"))
		{
			// An entry filtered down to nothing falls back to the default name before saving.
			if (stringToEdit == string.Empty)
			{
				stringToEdit = "SemNome";
			}
			PlayerPrefs.SetString("PlayerName", stringToEdit);
			GameControl.userName = stringToEdit;
			Application.LoadLevel("MainMenu");
		}
	}
}
