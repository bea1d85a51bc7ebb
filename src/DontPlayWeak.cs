/*
 * On an iPhone 3GS only, turns off automatic playback of the object's Animation and stops it as
 * the object wakes.
 */
using System;
using UnityEngine;

[Serializable]
public class DontPlayWeak : MonoBehaviour
{
    public virtual void Awake() {
        if (iPhoneSettings.generation != iPhoneGeneration.iPhone3GS)
            return;
        this.GetComponent<UnityEngine.Animation>().playAutomatically = false;
        this.GetComponent<UnityEngine.Animation>().Stop();
    }
}
