/*
 * Shows the logo full screen on every GUI pass; the first pass starts carregaTudo, which waits
 * three seconds and then loads MainMenu asynchronously, and leu keeps it from starting again.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Inicial : MonoBehaviour
{
    public Texture2D logo;
    public bool leu;

    public virtual void OnGUI() {
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), this.logo);
        if (this.leu)
            return;
        this.StartCoroutine(this.carregaTudo());
        this.leu = true;
    }

    public IEnumerator carregaTudo() {
        yield return new WaitForSeconds(3f);
        AsyncOperation async = Application.LoadLevelAsync("MainMenu");
        yield return async;
    }
}
