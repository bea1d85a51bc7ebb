/*
 * Keeps this object alive across scene loads by marking it in Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class DontDestroy : MonoBehaviour
{
    public virtual void Awake() {
        UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
    }
}
