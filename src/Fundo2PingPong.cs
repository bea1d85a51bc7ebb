/*
 * Scrolls the object upward at 8 units per second in LateUpdate and, once its y passes num (3780
 * by default), snaps it back to 3754.91, so it loops over a band of about 25 units.
 */
using System;
using UnityEngine;

[Serializable]
public class Fundo2PingPong : MonoBehaviour
{
    public float num;

    public Fundo2PingPong() {
        this.num = 3780f;
    }

    public virtual void Start() {
    }

    public virtual void LateUpdate() {
        if (this.transform.position.y > this.num) {
            Vector3 position = this.transform.position;
            position.y = 3754.91f;
            this.transform.position = position;
        }
        else {
            Vector3 position = this.transform.position;
            position.y += Time.deltaTime * 8f;
            this.transform.position = position;
        }
    }
}
