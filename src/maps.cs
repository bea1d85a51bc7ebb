/*
 * Serialized map, a list of jump points indexed by the selection screen.
 */
using UnityEngine;

[System.Serializable]
public class maps {
	public jumpPoint[] JumpPoints;
}
