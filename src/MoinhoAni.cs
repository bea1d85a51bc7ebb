/*
 * Turns the object one degree about its local z axis every LateUpdate, so speed depends on frame
 * rate, e.g. 60 degrees per second at 60 fps.
 */
using System;
using UnityEngine;

[Serializable]
public class MoinhoAni : MonoBehaviour
{
	public virtual void LateUpdate()
	{
		transform.Rotate(0f, 0f, 1f);
	}
}
