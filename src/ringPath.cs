/*
 * Serialized ring-path record: its prefab plus cleared and total ring counts.
 */
using UnityEngine;

[System.Serializable]
public class ringPath {
	public GameObject path;
	public int ringCleared;
	public int totalRings;
}
