/*
 * Plays az[0] or az[1], chosen at random, when the object starts.
 */
using UnityEngine;
using System;

[Serializable]
public class SoundSplash : MonoBehaviour
{

	public AudioClip[] az;
	

	public virtual void Start()
	{
		
		
		audio.clip =az[UnityEngine.Random.Range(0,2)];
		
		audio.Play();
	}
}
