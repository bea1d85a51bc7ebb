/*
 * While this object's renderer is enabled, it rotates 2 degrees about Y every LateUpdate and
 * switches on the fundo renderer.
 */
using System;
using UnityEngine;

[Serializable]
public class TrophyRotate : MonoBehaviour
{
    public Renderer fundo;

    public virtual void LateUpdate()
    {
        if (GetComponent<Renderer>().enabled)
        {
            transform.Rotate(0, 2, 0);
            fundo.enabled = true;
        }
    }
}
