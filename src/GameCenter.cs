/*
 * Declares an empty component; attaching it adds no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class GameCenter : MonoBehaviour
{
}
