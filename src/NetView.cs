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
		if (Network.isServer && WingSingle.locked && GUI.Button(new Rect((float)200, (float)10, (float)50, (float)50), "Start"))
		{
			networkView.RPC("StartGame", RPCMode.AllBuffered);
		}
	}
}
