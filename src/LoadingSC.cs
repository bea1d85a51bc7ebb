/*
 * Loads the scene named in the static loadLevel asynchronously from Start, so it must be set
 * before this scene opens, while OnGUI covers the screen with a loading image.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LoadingSC : MonoBehaviour
{
    public Texture2D[] guiLoad;
    public static string loadLevel;

    public IEnumerator Start() {
        AsyncOperation async = Application.LoadLevelAsync(LoadingSC.loadLevel);
        yield return async;
    }

    public virtual void OnGUI() {
        // guiLoad holds two images per language: index LanguageNum * 2 without a joystick and one
        // more with it, e.g. 3 for language 1 with a joystick.
        if (GameControl.JoystickOn)
            GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), this.guiLoad[1 + GameControl.LanguageNum * 2]);
        else
            GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), this.guiLoad[0 + GameControl.LanguageNum * 2]);
    }
}
