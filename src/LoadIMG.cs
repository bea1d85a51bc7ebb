/*
 * On start, sets the renderer's main texture to the fundos entry for the current LanguageNum.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadIMG : MonoBehaviour
{
    public Texture2D[] fundos;

    public virtual void Start() {
        this.GetComponent<Renderer>().material.mainTexture = this.fundos[GameControl.LanguageNum];
    }
}
