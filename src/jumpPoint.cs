/*
 * Serialized jump point holding an identifier and its selectable ring paths.
 */
using UnityEngine;

[System.Serializable]
public class jumpPoint {
	public string idcode;
	public ringPath[] ringPaths;
}
