using UnityEngine;
using System;

[Serializable]
public class Spawn : MonoBehaviour
{
    //OnNetwork
    public Transform[] PlayGame;
    public Transform[] PositionsStart;

    //When Load Level
    public virtual void OnNetworkLoadedLevel()
    {
        //Set Spawn by Player
        transform.position = PositionsStart[NetPlay.Player].position;

        //Instantiate chosen player over the network for everybody
        Transform newPlayer = Network.Instantiate(PlayGame[0], transform.position, transform.rotation, 0) as Transform;

        //Change tag to seek this player later
        newPlayer.tag = "Player";

    }

    public virtual void OnServerInitialized()
    {
        //Set Spawn by Player when Server Start
        transform.position = PositionsStart[NetPlay.Player].position;

        //Instantiate chosen player over the network for everybody
        Transform newPlayer = Network.Instantiate(PlayGame[0], transform.position, transform.rotation, 0) as Transform;

        // Change the tag to seek this player later
        newPlayer.tag = "Player";
    }

    public virtual void OnPlayerDisconnected(NetworkPlayer player)
    {
        //On disconect Player Lost Server
        Network.RemoveRPCs(player, 0);

        //Destroy Player Netwrok
        Network.DestroyPlayerObjects(player);
    }

}
