// Stand-in for the Unity engine's legacy network, all in this process: nothing is dialled. This peer
// becomes the server or a client, the network messages go to every live object, Network.Instantiate
// records its owner, RPCs call [RPC] methods, and the master server lists the hosts registered here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
    public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }

    public struct NetworkPlayer
    {
        internal int id;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }

    public class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            Engine.Log("rpc " + name + " " + mode);
            // Both the mode and the arguments are ignored: each matching method on this object is
            // called whatever the mode, unlike Unity, which routes by mode and passes the
            // arguments.
            foreach (var c in gameObject.components.ToList())
                if (c.GetType().GetMethod(name)?.IsDefined(typeof(RPC), true) == true) Engine.Call(c, name);
        }
    }

    public static class Network
    {
        public static NetworkPeerType peerType { get; private set; }
        public static bool isServer => peerType == NetworkPeerType.Server;
        public static bool useNat;
        public static NetworkPlayer player => new NetworkPlayer { id = peerType == NetworkPeerType.Client ? 1 : 0 };
        static List<(NetworkPlayer owner, GameObject obj)> instantiated = new List<(NetworkPlayer, GameObject)>();
        internal static int port, connections;

        public static void InitializeServer(int connections, int listenPort, bool useNat)
        {
            peerType = NetworkPeerType.Server;
            port = listenPort;
            Network.connections = connections;
            Engine.Log("network: server on port " + listenPort);
            Engine.SendAll("OnServerInitialized");
        }

        public static void Connect(string address, int remotePort) => Join(address + ":" + remotePort);
        public static void Connect(string guid) => Join(guid);

        static void Join(string to)
        {
            peerType = NetworkPeerType.Client;
            Engine.Log("network: connected to " + to);
            // The message is sent inside Connect itself; Unity connects asynchronously and reports
            // success or failure later.
            Engine.SendAll("OnConnectedToServer");
        }

        /// <summary>A client leaving is also the server seeing that player leave.</summary>
        public static void Disconnect(int timeout)
        {
            if (peerType == NetworkPeerType.Client) Engine.SendAll("OnPlayerDisconnected", player);
            // No OnDisconnectedFromServer is sent here, unlike Unity, which sends it to the peer
            // that disconnects.
            peerType = NetworkPeerType.Disconnected;
            Engine.Log("network: disconnected");
        }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            var copy = Object.Instantiate(prefab, position, rotation);
            instantiated.Add((player, copy as GameObject ?? ((Component)copy).gameObject));
            return copy;
        }

        public static void RemoveRPCs(NetworkPlayer p, int group) => Engine.Log("network: rpcs of player " + p.id + " removed");

        public static void DestroyPlayerObjects(NetworkPlayer p)
        {
            foreach (var o in instantiated.Where(o => o.owner.id == p.id).ToList())
            {
                instantiated.Remove(o);
                Object.Destroy(o.obj);
            }
        }
    }

    public class HostData
    {
        public string gameName, comment, guid;
        public int connectedPlayers, playerLimit, port;
        public string[] ip;
        public bool useNat;
    }

    public static class MasterServer
    {
        public static string ipAddress;
        public static int port;
        static List<(string type, HostData host)> hosts = new List<(string, HostData)>();
        static string requested;

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            hosts.Add((gameTypeName, new HostData { gameName = gameName, comment = comment, ip = new[] { "127.0.0.1" }, port = Network.port, guid = "guid" + hosts.Count, connectedPlayers = 1, playerLimit = Network.connections }));
            Engine.Log("master server: registered " + gameName);
        }

        public static void RequestHostList(string gameTypeName) => requested = gameTypeName;
        public static HostData[] PollHostList() => hosts.Where(h => h.type == requested).Select(h => h.host).ToArray();
    }
}
