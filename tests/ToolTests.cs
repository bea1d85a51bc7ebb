/*
 * Exercises the level-editor tools and the sample menus: camera movement, placing and removing
 * trees and ring sets, terrain probing, look-at targets, keeping an object through a load, and
 * menus that request levels. Each test opens a fresh LevelEditor or menu scene and feeds it axis,
 * key, hold and click commands. It then checks transforms, log lines or the drawn buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests
{
    [Fact]
    public void CameraMoveMovesRaisesAndTurnsTheCamera()
    {
        var play = new Play("LevelEditor");
        var cam = play.Object("Main Camera").transform;
        // A horizontal axis of 1 for 0.1 s moves the camera to x = 6; holding z for 0.1 s raises
        // it to y = 23.
        play.Do("axis Horizontal 1", "wait 0.1", "axis Horizontal 0");
        Assert.Equal(6, cam.position.x, 2);
        play.Do("hold z", "wait 0.1", "release z");
        Assert.Equal(23, cam.position.y, 2);
        // Pressing c turns the camera a little, leaving its yaw just below 360 degrees.
        play.Do("key c");
        Assert.InRange(cam.eulerAngles.y, 358, 359.9);
    }

    [Fact]
    public void PlaceThingsPlantsATreeOnTerrainAndRemovesOnlyWhatIsNotTerrain()
    {
        // A click at the screen centre plants a tree on the terrain at height 0, with a scale
        // between 0.8 and 1.2.
        var play = new Play("LevelEditor").Do("click 400 240", "wait 0.1");
        var tree = play.Object("Tree(Clone)");
        Assert.Equal(0, tree.transform.position.y, 2);
        Assert.InRange(tree.transform.localScale.x, 0.8f, 1.2f);
        // A right click on the terrain leaves it in place, while a right click on the tree removes
        // the tree.
        play.Do("rclick 100 470", "wait 0.1");
        Assert.NotNull(play.Object("Terrain"));
        play.Do("rclick 400 240", "wait 0.1");
        Assert.Null(play.Object("Tree(Clone)"));
    }

    [Fact]
    public void PlaceRingsPutsARingSetAtThePivot()
    {
        var play = new Play("LevelEditor").Do("key v", "wait 0.1");
        // Pressing v places a RingSet at (0, 10, 20).
        Assert.Equal(new Vector3(0, 10, 20), play.Object("RingSet(Clone)").transform.position);
    }

    [Fact]
    public void TestBoxPrintsTheTerrainPointsToEitherSide()
    {
        var play = new Play("LevelEditor");
        // The logged terrain points lie 4 units either side of x = 50, at height 5 and z = 50.
        Assert.True(play.Logged("(46.0, 5.0, 50.0)"));
        Assert.True(play.Logged("(54.0, 5.0, 50.0)"));
    }

    [Fact]
    public void LookCameraAndTargetTurnToTheirTargets()
    {
        var play = new Play("LevelEditor").Do("wait 0.1");
        var look = play.Object("LookCamera").transform;
        // The vectors are compared as strings, so they only have to match at the precision
        // ToString prints. LookCamera faces (0, 0, 20), and Target faces the main camera.
        Assert.Equal((new Vector3(0, 0, 20) - look.position).normalized.ToString(), look.forward.ToString());
        var target = play.Object("Target").transform;
        Assert.Equal((play.Object("Main Camera").transform.position - target.position).normalized.ToString(), target.forward.ToString());
    }

    [Fact]
    public void DontDestroyKeepsItsObjectThroughALoad()
    {
        // The object added as DontDestroy survives the load of credits, but the menu's MainSCamera
        // does not.
        var play = Play.Menus().Do("add DontDestroy", "load credits", "wait 0.1");
        Assert.NotNull(play.Object("DontDestroy"));
        Assert.Null(play.Object("MainSCamera"));
    }

    [Fact]
    public void SampleMenusRequestTheirLevels()
    {
        var play = new Play("LevelEditor").Do("add MenuMain", "wait 0.1");
        Assert.Equal(6, GUI.Drawn.Count(d => d.StartsWith("Button")));
        // Clicking each of the six buttons in turn logs one unknown-level line per scene name
        // listed below.
        foreach (int i in Enumerable.Range(0, 6)) play.Button(i);
        foreach (var level in new[] { "CameraRelativeSetup", "FirstPersonSetup", "FirstPersonSetupNoBG", "FirstPersonSetupNoSticksVisible", "PlayerRelativeSetup", "SidescrollSetup" })
            Assert.True(play.Logged("unknown level: " + level));
        // Menu and MenuJump each draw a hint ending in their word and return to MainMenu when (20,
        // 20) is clicked.
        foreach (var (script, hint) in new[] { ("Menu", "rotate"), ("MenuJump", "jump") })
        {
            play = new Play("LevelEditor").Do("add " + script, "wait 0.1");
            Assert.Contains(hint + "\"", play.Screen);
            play.Do("click 20 20", "wait 0.1");
            Assert.True(play.Logged("load MainMenu"));
        }
        // SinglePlayer loads Game when (400, 10) is clicked.
        play = new Play("LevelEditor").Do("add SinglePlayer", "click 400 10", "wait 0.1");
        Assert.True(play.Logged("load Game"));
    }
}
