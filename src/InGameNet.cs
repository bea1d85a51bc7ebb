/*
 * Declares an empty component that adds no behavior when attached.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameNet : MonoBehaviour
{
}
