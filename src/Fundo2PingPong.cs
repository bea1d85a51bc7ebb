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
            float newY = 3754.91f;
            Vector3 position = this.transform.position;
            position.y = newY;
            this.transform.position = position;
        }
        else {
            float newY = this.transform.position.y + Time.deltaTime * 8f;
            Vector3 position = this.transform.position;
            position.y = newY;
            this.transform.position = position;
        }
    }
}
