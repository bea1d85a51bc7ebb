/*
 * Drives the multiplayer scenes through Play with clicks and waits, then checks network state,
 * where players are spawned, log lines and the drawn GUI. Each test starts a fresh Play, so
 * statics such as Network.isServer and WingSingle.locked begin at their first values. Within a
 * test the commands run in order, and each later assertion depends on the state left by the clicks
 * before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    [Fact]
    public void StartServerSpawnsThePlayerAtItsSlotAndRegistersTheHost()
    {
        // Clicking (310, 20) and then (50, 60) starts a server and registers it with the master
        // server; the host's player is expected at (20, 0, 0).
        var play = new Play("Multiplayer").Do("click 310 20", "click 50 60");
        Assert.True(Network.isServer);
        Assert.True(play.Logged("master server: registered Stunt Game"));
        var player = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal(new Vector3(20, 0, 0), player.transform.position);
        Assert.Contains("Button (10, 0, 100, 50) \"Disconnect\"", play.Screen);
        // After the disconnect, the wait of 0.1 s lets a frame pass so the host list is drawn with
        // the registered game as a label.
        play.Do("click 50 10", "wait 0.1");
        Assert.Contains("Label (0, 0, 140, 20) \"Stunt Game 1 / 2\"", play.Screen);
        // Button(3) clicks the fourth button drawn in the last frame, since the index is
        // zero-based; this joins as a client, whose player is expected at x = 0.
        play.Do("click 210 20").Button(3);
        Assert.Equal(NetworkPeerType.Client, Network.peerType);
        Assert.Contains(Engine.Live(), g => g.tag == "Player" && g.transform.position.x == 0);
    }

    [Fact]
    public void LocalLobbyConnectsToTheTypedAddressOrStartsALocalServer()
    {
        // The click at (400, 35) comes before the typing, so the address goes into the field that
        // the connect click at (560, 20) uses.
        var play = new Play("LocalMultiplayer").Do("click 400 35", "type 127.0.0.1", "click 560 20");
        Assert.True(play.Logged("network: connected to 127.0.0.1:2300"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
        // A second Play resets every static, so the local server started here sees nothing of the
        // earlier connection.
        play = new Play("LocalMultiplayer").Do("click 720 20");
        Assert.True(Network.isServer);
        Assert.Equal(new Vector3(10, 0, 0), GameObject.FindGameObjectWithTag("Player").transform.position);
    }

    [Fact]
    public void LeavingPlayersObjectsAreRemoved()
    {
        var play = new Play("LocalMultiplayer").Do("click 275 35", "click 400 35", "type 127.0.0.1", "click 560 20");
        Assert.Equal(new Vector3(10, 0, 0), GameObject.FindGameObjectWithTag("Player").transform.position);
        // Clicking (50, 10) leaves the game, and one frame later no Player-tagged object remains.
        play.Do("click 50 10", "wait 0.1");
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void ServerStartUnlocksEveryPeer()
    {
        // Starting the server alone keeps WingSingle.locked set and shows a Start button. Clicking
        // Start sends StartGame as an AllBuffered RPC, which clears the lock and removes the
        // button.
        var play = new Play("Multiplayer").Do("click 50 60");
        Assert.True(WingSingle.locked);
        Assert.Contains("\"Start\"", play.Screen);
        play.Do("click 220 20", "wait 0.1");
        Assert.False(WingSingle.locked);
        Assert.True(play.Logged("rpc StartGame AllBuffered"));
        Assert.DoesNotContain("\"Start\"", play.Screen);
    }
}
