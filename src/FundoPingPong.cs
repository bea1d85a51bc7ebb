using System;
using UnityEngine;

[Serializable]
public class FundoPingPong : MonoBehaviour
{
    public virtual void Start() {
    }

    public virtual void LateUpdate() {
        float num = Mathf.PingPong(Time.time / 8f, 0.7f);
        Vector3 position = this.transform.position;
        position.x = num;
        this.transform.position = position;
    }
}
