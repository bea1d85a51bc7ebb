/*
 * Turns the object to face target each frame; while target is unset, it looks up the object tagged
 * Player and starts aiming on the next frame.
 */
using System;
using UnityEngine;

[Serializable]
public class LookCamera : MonoBehaviour
{
    public Transform target;

    public virtual void Update() {
        if (this.target != null) {
            this.transform.LookAt(this.target);
        } else {
            if (GameObject.FindGameObjectWithTag("Player") == null)
                return;
            this.target = GameObject.FindGameObjectWithTag("Player").transform;
        }
    }
}
