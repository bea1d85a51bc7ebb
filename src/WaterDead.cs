/*
 * As a coroutine, Main turns the particle emitter on, waits timeDead seconds, turns it off, then
 * destroys the object ten seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WaterDead : MonoBehaviour
{
    public float timeDead;

    public virtual IEnumerator Main()
    {
        GetComponent<ParticleEmitter>().emit = true;
        yield return new WaitForSeconds(timeDead);
        GetComponent<ParticleEmitter>().emit = false;
        Destroy(gameObject, 10);
        
    }
}
