/*
 * Turns the attached object every frame so its forward axis points at the target.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Target : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; Update reads it each frame.
    /// </summary>
    public Transform target;

    public virtual void Update()
    {
        this.transform.LookAt(this.target);
    }

    public virtual void Main()
    {
    }
}
