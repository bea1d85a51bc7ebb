/*
 * Each V key press spawns a rings copy at the pivot's pose.
 */
using UnityEngine;

public class PlaceRings : MonoBehaviour 
{
	public Transform rings;
	public Transform pivot;
	
	
	 public void Update()
	 {
	 	if(Input.GetKeyDown("v"))
	 	{
			Instantiate(rings,pivot.position,pivot.rotation);	
		}
	}
}
