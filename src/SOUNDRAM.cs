using UnityEngine;

public class SOUNDRAM : MonoBehaviour {
	public AudioClip[] Music;
	// Use this for initialization
	public void Start () 
	{
		GetComponent<AudioSource>().clip=Music[Random.Range(0, 2)];
	}
	
}
