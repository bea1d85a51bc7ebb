/*
 * Lets only the server press Start while WingSingle.locked is set; the buffered RPC unlocks every
 * peer, including later joiners.
 */
using System;
using UnityEngine;

[Serializable]
public class NetView : MonoBehaviour
{
	[RPC]
	public virtual void StartGame()
	{
		WingSingle.locked = false;
	}

	public virtual void OnGUI()
	{
		if (Network.isServer && WingSingle.locked && GUI.Button(new Rect(200, 10, 50, 50), "Start"))
		{
			networkView.RPC("StartGame", RPCMode.AllBuffered);
		}
	}
}
