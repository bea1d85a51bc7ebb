/*
 * Holds a trophy Transform field and an empty Start.
 */
using System;
using UnityEngine;

[Serializable]
public class MMMMMM : MonoBehaviour
{
    public Transform trophy;

    public virtual void Start() {
    }
}
