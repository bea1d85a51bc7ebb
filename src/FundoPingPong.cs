/*
 * Sways the object's x back and forth between 0 and 0.7, taking 5.6 seconds for each direction.
 */
using System;
using UnityEngine;

[Serializable]
public class FundoPingPong : MonoBehaviour
{
    public virtual void Start() {
    }

    public virtual void LateUpdate() {
        Vector3 position = this.transform.position;
        position.x = Mathf.PingPong(Time.time / 8f, 0.7f);
        this.transform.position = position;
    }
}
