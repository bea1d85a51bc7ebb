/*
 * Spins the object 20 degrees per frame around its local Z axis.
 */
using UnityEngine;

public class Propeler : MonoBehaviour 
{	
	public void Update () 
	{
		transform.Rotate(0,0,20);
	}
}
