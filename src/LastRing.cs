/*
 * Empty Start and Update leave this component with no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class LastRing : MonoBehaviour
{
    public virtual void Start() {
    }

    public virtual void Update() {
    }
}
