/*
 * Provides a test lobby on Unity's legacy networking. Awake points MasterServer at the configured
 * server and requests the "Stunt" host list. While disconnected, OnGUI offers player-slot buttons
 * plus either LAN controls or a master-server list with per-host Connect and a Start Server
 * button. While connected it shows only Disconnect. Both hosting and joining end by broadcasting
 * OnNetworkLoadedLevel to every GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class NetPlay : MonoBehaviour
{
	private string ipServer;
	private string localServerIp;
	private int port;
	[NonSerialized]
	public static int Player;
	public bool Local;

	public NetPlay()
	{
		ipServer = "203.0.113.10";
		localServerIp = "192.168.1.100";
		port = 23466;
	}

	public virtual void Start()
	{
		MasterServer.ipAddress = ipServer;
		MasterServer.port = port;
		Player = 1;
	}

	/// <summary>
	/// Awake runs before Start, so the host list request already uses the configured address. Start
	/// then repeats it and sets the default slot to 1.
	/// </summary>
	public virtual void Awake()
	{
		MasterServer.ipAddress = ipServer;
		MasterServer.port = port;
		MasterServer.RequestHostList("Stunt");
	}

	public virtual void OnGUI()
	{
		if (Network.peerType == NetworkPeerType.Disconnected)
		{
			if (GUI.Button(new Rect(200, 10, 50, 50), "1"))
			{
				Player = 0;
			}
			if (GUI.Button(new Rect(250, 10, 50, 50), "2"))
			{
				Player = 1;
			}
			if (GUI.Button(new Rect(300, 10, 50, 50), "3"))
			{
				Player = 2;
			}
			if (Local)
			{
				localServerIp = GUI.TextField(new Rect(360, 25, 150, 25), localServerIp, 20);
				if (GUI.Button(new Rect(550, 10, 50, 50), "CONN"))
				{
					// LAN play uses port 2300, separate from the 23466 used by the
					// master-server-listed server below.
					Network.Connect(localServerIp, 2300);
				}
				if (GUI.Button(new Rect(700, 10, 100, 50), "Local Server"))
				{
					// This server accepts at most two connections and does not use NAT.
					Network.InitializeServer(2, 2300, false);
				}
			}
			else
			{
				// PollHostList returns the last list received, so no rows appear until the master
				// server answers.
				HostData[] hosts = MasterServer.PollHostList();
				for (int hostIndex = 0; hostIndex < hosts.Length; hostIndex++)
				{
					HostData host = hosts[hostIndex];
					GUILayout.BeginHorizontal();
					string hostInfo = host.gameName + " " + host.connectedPlayers + " / " + host.playerLimit;
					GUILayout.Label(hostInfo);
					GUILayout.Space(5);
					string addresses = "[";
					string[] ips = host.ip;
					for (int ipIndex = 0; ipIndex < ips.Length; ipIndex++)
					{
						// Each address of the host is listed with the host port, separated by
						// spaces inside brackets.
						addresses = addresses + ips[ipIndex] + ":" + host.port + " ";
					}
					addresses = addresses + "]";
					GUILayout.Label(addresses);
					GUILayout.Space(5);
					GUILayout.Label(host.comment);
					GUILayout.Space(5);
					GUILayout.FlexibleSpace();
					if (GUILayout.Button("Connect"))
					{
						// Connecting by guid with NAT enabled goes through the master server's NAT
						// punchthrough.
						Network.useNat = true;
						host.useNat = true;
						Network.Connect(host.guid);
					}
					GUILayout.EndHorizontal();
				}
				if (GUI.Button(new Rect(10, 50, 100, 30), "Start Server"))
				{
					Network.InitializeServer(2, 23466, true);
					MasterServer.RegisterHost("Stunt", "Stunt Game", "For all");
					// SendMessage with DontRequireReceiver lets objects lacking an
					// OnNetworkLoadedLevel handler be skipped without errors.
					GameObject[] objects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
					for (int objectIndex = 0; objectIndex < objects.Length; objectIndex++)
					{
						objects[objectIndex].SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		else
		{
			if (GUI.Button(new Rect(10, 0, 100, 50), "Disconnect"))
			{
				// The argument is the timeout in milliseconds for notifying connections.
				Network.Disconnect(200);
			}
		}
	}

	/// <summary>
	/// Clients run the same broadcast as the host once their connection succeeds.
	/// </summary>
	public virtual void OnConnectedToServer()
	{
		GameObject[] objects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		for (int objectIndex = 0; objectIndex < objects.Length; objectIndex++)
		{
			objects[objectIndex].SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
		}
	}
}
