/*
 * Mutes this object's AudioSource on wake whenever GameControl.Sfx is true.
 */
using UnityEngine;

public class SFXControl : MonoBehaviour 
{
	public void Awake () 
	{
		GetComponent<AudioSource>().mute=GameControl.Sfx;
	}
}
