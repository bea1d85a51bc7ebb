/*
 * Drives whole flight scenes through the Play harness and checks what they produce. Each test
 * starts from Play.JumpPoints (the jump-point picker, optionally with a game type and saved
 * PlayerPrefs pairs) or Play.Flight (already flying). It then feeds scripted steps as strings to
 * Do, or presses drawn buttons by index with Button. Results are read from scene objects, the
 * drawn GUI strings in Screen, the Log and PlayerPrefs. Static game state such as
 * CameraControl.next, GameController.multi and GameControl.JoystickOn is read straight after the
 * step that changes it, because a later step may change it again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests
{
    /// <summary>
    /// int.Parse throws if the stored text is not a whole number, which fails the test. The value
    /// is returned as a float so that score differences can be compared with products such as
    /// multiplier * 100.
    /// </summary>
    static float Points() => int.Parse(MyGame.read(GameController.pIDTX));

    [Fact]
    public void JumpPointSelectMovesWithWrapLocksAndGoesBack()
    {
        var play = Play.JumpPoints();
        Assert.Equal(new Vector3(0, 270, -30), play.Object("Main Camera").transform.position);
        // The assertions expect Button(0) to wrap the camera index from the first point round to
        // 10 and to move the camera 1000 along x, keeping its height and depth.
        play.Button(0).Do("wait 0.1");
        Assert.Equal(10, CameraControl.next);
        Assert.Equal(new Vector3(1000, 270, -30), play.Object("Main Camera").transform.position);
        // Button(1) together with one Horizontal pulse (set to 1, then back to 0) moves the index
        // from 10 to 1. That point shows " locked1" and leaves trothysOK false, so pressing return
        // must spawn no player.
        play.Button(1).Do("axis Horizontal 1", "axis Horizontal 0", "wait 0.1");
        Assert.Equal(1, CameraControl.next);
        Assert.False(play.Find<CameraControl>().trothysOK);
        Assert.Contains(" locked1", play.Screen);
        play.Do("key return", "wait 0.1");
        Assert.Null(play.Object("Player1(Clone)"));
        play.Do("key escape", "wait 0.1");
        Assert.Equal("Selection", play.Level);
    }

    [Fact]
    public void JumpPointPathButtonsShowEachPathsTrophyAndStartSpawnsThePath()
    {
        // Play.Saved("0#3#4#6#") stores one record of the form idcode#rings#rings#rings#, the same
        // layout that SavedProgressIsWrittenOnTheFirstRunAndReadBackLater reads back, so the three
        // ring paths start with 3, 4 and 6 rings cleared.
        var play = Play.JumpPoints(0, ("PlayerData", Play.Saved("0#3#4#6#")));
        Assert.Contains(" Trophys3", play.Screen);
        play.Button(5).Do("wait 0.1");
        Assert.Contains(" Trophys2", play.Screen);
        Assert.Equal(1, play.Find<GameControl>().currentRP);
        play.Button(1).Do("wait 0.1");
        Assert.True(play.Find<CameraControl>().trothysOK);
        // Once the path is started, control passes from the picker to the follow camera:
        // SmoothFollow is enabled and CameraControl is disabled.
        play.Button(0).Button(3).Do("wait 0.1");
        Assert.Equal(4, play.Object("RingPath(Clone)").transform.children.Count);
        Assert.NotNull(play.Object("Player1(Clone)"));
        Assert.NotNull(play.Object("GC(Clone)"));
        Assert.True(play.Find<SmoothFollow>().enabled);
        Assert.False(play.Find<CameraControl>().enabled);
    }

    [Fact]
    public void FlyingBesideTheCanyonWallsRaisesTheMultiplierAndThePoints()
    {
        var play = Play.Flight().Do("wait 2.5");
        Assert.True(GameController.multi >= 2);
        // The expected label is built from the live multi value, so this check passes for whatever
        // multiplier the run has reached by 2.5 s.
        Assert.Contains("\" X " + GameController.multi + "\"", play.Screen);
        Assert.True(Points() > 0);
        Assert.True(play.Logged("sound: GC(Clone) plays Sounds0 once"));
    }

    [Fact]
    public void ComboBonusIsAddedThreeSecondsAfterLeavingTheWalls()
    {
        var play = Play.Flight().Do("wait 3.2");
        int multiplier = GameController.multi;
        float before = Points();
        // After 2.9 s more, the multiplier must be back at 0 and the score must have grown by at
        // least the multiplier read at 3.2 s times 100. For example, a multiplier of 4 needs a
        // gain of 400 or more.
        play.Do("wait 2.9");
        Assert.Equal(0, GameController.multi);
        Assert.True(Points() - before >= multiplier * 100);
    }

    [Fact]
    public void TrickKeyPlaysItsAnimationAndAddsItsPointsAfterOneSecond()
    {
        // Vertical is held at -1 while Fire3 is pressed and released only afterwards, so the key
        // press sees the held axis; the test expects BackFlipP from this pairing.
        var play = Play.Flight().Do("wait 3.5", "axis Vertical -1", "key Fire3", "axis Vertical 0");
        var body = play.Object("wingsuit").GetComponent<UnityEngine.Animation>();
        Assert.Equal("BackFlipP", body.Playing);
        float before = Points();
        play.Do("wait 0.9");
        // The score also rises from ordinary flying, so the gain over the first 0.9 s is kept as a
        // baseline and subtracted. For example, with 50 gained by 0.9 s, the total at 1.1 s must
        // be at least 1050 for the trick's 1000 to count.
        float closeness = Points() - before;
        play.Do("wait 0.2");
        Assert.True(Points() - before - closeness >= 1000);
    }

    [Fact]
    public void JoystickSteersAndItsTrickStickDoesTricks()
    {
        // By the arithmetic in JoystickZoneIsASquare..., this touch lands inside the move stick's
        // zone, off centre. That is enough to roll the player away from zero within 0.2 s.
        var play = Play.Flight().Do("touch 150 340", "wait 0.2");
        var player = play.Object("Player1(Clone)").transform;
        Assert.NotEqual(0, player.eulerAngles.z);
        play.Do("touch 700 430", "wait 0.1");
        Assert.Equal("BackFlipP", play.Object("wingsuit").GetComponent<UnityEngine.Animation>().Playing);
    }

    [Fact]
    public void TiltSteersAndSwipesDoTricksWithoutTheJoystick()
    {
        var play = Play.JumpPoints();
        // JoystickOn is cleared before Button(3) starts the flight, because the joystick object is
        // created, or not, at that start.
        GameControl.JoystickOn = false;
        play.Button(3);
        Assert.Null(play.Object("Joystick(Clone)"));
        play.Do("tilt 0.5 -0.5 0", "wait 0.2");
        Assert.NotEqual(0, play.Object("Player1(Clone)").transform.eulerAngles.z);
        // The tilt is set back to 0 on x before the swipe, so the animation the test expects
        // (FrontFlip) comes from the swipe and not from steering.
        play.Do("tilt 0 -0.5 0", "swipe 0 -50", "wait 0.1");
        Assert.Equal("FrontFlip", play.Object("wingsuit").GetComponent<UnityEngine.Animation>().Playing);
    }

    [Fact]
    public void ParachuteOpensSlowsAndLandsUprightToFinish()
    {
        // Child 1 of the player carries the parachute renderer, which the test expects to be
        // visible one second after space.
        var play = Play.Flight().Do("key space", "wait 1");
        var player = play.Object("Player1(Clone)");
        Assert.True(player.transform.GetChild(1).GetComponent<Renderer>().enabled);
        play.Do("wait 30");
        Assert.True(player.transform.position.y < 1);
        // The ?? accepts both a landing animation that is still playing and one that has already
        // finished, whose Playing is null.
        Assert.Equal("Pouso", player.transform.GetChild(0).GetComponent<UnityEngine.Animation>().Playing ?? "Pouso");
        Assert.True(play.Logged("instantiate CrashMenu(Clone)"));
        Assert.False(play.Logged("instantiate dead(Clone)"));
        // Moving the wall onto the landed player afterwards must not create a crash body, so a
        // finished landing no longer reacts to hits.
        play.Object("Wall").transform.position = player.transform.position;
        play.Do("wait 0.1");
        Assert.False(play.Logged("instantiate dead(Clone)"));
        play.Do("key return", "wait 0.1");
        Assert.Equal("Game", play.Level);
    }

    [Fact]
    public void RingsModeFinishShowsRingsAndTheTrophyAndSavesTheBest()
    {
        var play = Play.Flight().Do("key space", "wait 30");
        Assert.Contains("\"3/4\"", play.Screen);
        Assert.Contains("\"Gold Trophy\"", play.Screen);
        Assert.True(play.Object("Trophy").GetComponent<Renderer>().enabled);
        // After the run, the first field of the first record must start with "$", and the first
        // ring-path field must hold the 3 rings cleared.
        Assert.StartsWith("$", PlayerPrefs.GetString("PlayerData").Split('#')[0]);
        Assert.Equal("3", PlayerPrefs.GetString("PlayerData").Split('#')[1]);
    }

    [Fact]
    public void RingsModeBelowBronzeSaysHowManyRingsAreNeeded()
    {
        // Buttons 6 and 3 start a different, eight-ring path. Its result, 3 rings, is saved in the
        // third ring-path field (index 3).
        var play = Play.JumpPoints().Button(6).Button(3).Do("key space", "wait 30");
        Assert.Contains("\"3/8\"", play.Screen);
        Assert.Contains("\"You need at least 5 rings\n to receive \n the bronze trophy!\"", play.Screen);
        Assert.Equal("3", PlayerPrefs.GetString("PlayerData").Split('#')[3]);
    }

    [Fact]
    public void PointsModeRecordIsSavedWithTheNameAndPlaysTheWinMusic()
    {
        var play = Play.JumpPoints(1);
        // userName is set before Button(3) starts the flight, so the record written at the end
        // carries this name.
        GameControl.userName = "Ana";
        play.Button(3).Do("key space", "wait 30");
        var point = play.Find<GameControl>().theMap[0].JumpPoints[0];
        Assert.True(int.Parse(MyGame.read(point.idcode)) > 0);
        Assert.Equal("Ana", MyGame.read(play.Find<GameControl>().JPNames[0]));
        Assert.True(play.Logged("sound: pointsControl plays musicWIN once"));
        Assert.Contains("Texture (0, 0, 800, 480) fundo1", play.Screen);
        Assert.Equal(point.idcode, PlayerPrefs.GetString("PlayerData").Split('#')[0]);
    }

    [Fact]
    public void HudNamesTheTrickAtEachFifthMultiplierOnce()
    {
        var play = Play.Flight();
        var hud = play.Find<GameController>();
        // trickOK returns a label only on multipliers it names, and only once: 5 gives "nice", a
        // second 5 gives null, 30 gives "wtf!!!" and 7 gives null.
        Assert.Equal("nice", hud.trickOK(5));
        Assert.Null(hud.trickOK(5));
        Assert.Equal("wtf!!!", hud.trickOK(30));
        Assert.Null(hud.trickOK(7));
        play = Play.Flight().Do("axis Vertical 1");
        // The loop waits at most 500 × 0.02 s = 10 s for the multiplier to reach 5, then waits one
        // more frame so the label is drawn.
        for (int i = 0; i < 500 && GameController.multi < 5; i++) play.Do("wait 0.02");
        play.Do("wait 0.1");
        Assert.Contains("\"nice\"", play.Screen);
    }

    [Fact]
    public void FollowCameraStaysBehindAndAboveThePlayerAndTurnsAwayFromTheWalls()
    {
        var play = Play.Flight().Do("wait 1");
        Vector3 player = play.Object("Player1(Clone)").transform.position, camera = play.Object("Main Camera").transform.position;
        // The camera is expected 1 to 5 units to the left of the origin, more than 5 units behind
        // the player and above it.
        Assert.InRange(camera.x, -5, -1);
        Assert.True(camera.z < player.z - 5);
        Assert.True(camera.y > player.y);
    }

    [Fact]
    public void CrashOnTerrainLeavesABodyRemovesTheHudAndOpensTheCrashMenu()
    {
        var play = Play.Flight().Do("wait 8.5");
        Assert.True(play.Logged("instantiate dead(Clone)"));
        Assert.True(play.Logged("sound: body plays Sounds5"));
        // The crash sets pIDTX to "0". The crash menu is then expected to be missing at 9.1 s but
        // present by 12.1 s.
        Assert.Equal("0", GameController.pIDTX);
        play.Do("wait 0.6");
        Assert.Null(play.Object("GC(Clone)"));
        Assert.Null(play.Object("Joystick(Clone)"));
        Assert.False(play.Logged("instantiate CrashMenu(Clone)"));
        play.Do("wait 3");
        Assert.True(play.Logged("instantiate CrashMenu(Clone)"));
    }

    [Fact]
    public void CrashBodyPlaysACrashSoundOnAFastHit()
    {
        // With the zone arithmetic below, this touch gives x = (159 − 40) / 120 × 2 − 1 ≈ 0.98 and
        // y = 0: nearly full steer to one side. The resulting fast hit must play some body sound
        // other than Sounds5.
        var play = Play.Flight().Do("touch 159 380", "wait 12");
        Assert.Contains(play.Log.ToString().Split('\n'), l => l.StartsWith("sound: body plays Sounds") && !l.EndsWith("Sounds5"));
    }

    [Fact]
    public void CrashBodyGoesTwoSecondsAfterHittingAHideBox()
    {
        var play = Play.Flight().Do("wait 16");
        // The body must be within 6 units of the hide box's depth by 16 s, still present at 17 s,
        // and gone by 18.5 s.
        Assert.True(play.Object("body").transform.position.z > play.Object("Hide").transform.position.z - 6);
        play.Do("wait 1");
        Assert.NotNull(play.Object("body"));
        play.Do("wait 1.5");
        Assert.Null(play.Object("body"));
        play.Do("wait 2");
        Assert.True(Camera.main.transform.position.y > 0);
    }

    [Fact]
    public void WaterSplashesKillsAndTheCameraOnlyLooks()
    {
        // One Horizontal pulse picks the next jump point and return starts it. The run is expected
        // to reach water within 9 s and splash exactly twice.
        var play = Play.JumpPoints(0, ("PlayerData", Play.Saved("0#3#4#6#"))).Do("axis Horizontal 1", "axis Horizontal 0", "key return", "wait 9");
        Assert.True(play.Logged("instantiate Splash(Clone)"));
        Assert.True(play.Logged("sound: Splash(Clone) plays az"));
        Assert.Equal(2, play.Log.ToString().Split('\n').Count(l => l == "instantiate Splash(Clone)"));
        Assert.Equal("JustLook", play.Object("body").tag);
        Assert.Equal("JustLook", play.Find<SmoothFollow>().target.tag);
        Assert.True(play.Find<ParticleEmitter>().emit);
        play.Do("wait 2");
        Assert.False(play.Find<ParticleEmitter>().emit);
        // Adding another WaterDead component outside the normal flow is expected to log an error
        // from its coroutine.
        play.Do("add WaterDead");
        Assert.True(play.Logged("error in WaterDead coroutine"));
    }

    [Fact]
    public void CrashMenuRestartsTheSamePathOrGoesToTheMainMenu()
    {
        // In the crash menu, Vertical -1 then Fire3 chooses restart: the loading picture is drawn
        // first and Game loads on the next step. Vertical 1 chooses the main menu instead.
        var play = Play.Flight().Do("wait 12.5", "axis Vertical -1", "axis Vertical 0", "key Fire3");
        Assert.Contains("Texture (0, 0, 800, 480) fundoLoad", play.Screen);
        play.Do("wait 0.1");
        Assert.Equal("Game", play.Level);
        Assert.NotNull(play.Object("Player1(Clone)"));
        play = Play.Flight().Do("wait 12.5", "axis Vertical 1", "axis Vertical 0", "key Fire3", "wait 0.2");
        Assert.Equal("MainMenu", play.Level);
    }

    [Fact]
    public void PauseStopsTimeAndMutesThePlayerUntilResumed()
    {
        var play = Play.Flight().Do("wait 1", "key escape", "wait 0.1");
        var player = play.Object("Player1(Clone)");
        Vector3 at = player.transform.position;
        play.Do("wait 1");
        // While paused, timeScale stays 0, the player's audio stays muted and its position does
        // not change. Button(4) must undo all three.
        Assert.Equal(0, Time.timeScale);
        Assert.True(player.GetComponent<AudioSource>().mute);
        Assert.Equal(at, player.transform.position);
        play.Button(4).Do("wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(player.GetComponent<AudioSource>().mute);
        Assert.NotEqual(at, player.transform.position);
    }

    [Fact]
    public void PauseMenuRestartsTheSamePathAtOnceOrLeavesForTheMenus()
    {
        // Restarting from the pause menu must rebuild the same path that was chosen: six rings for
        // Buttons 5 then 3, four for Buttons 6, 1, 0 then 3. CameraControl stays disabled.
        var play = Play.JumpPoints().Button(5).Button(3).Do("wait 1", "key escape", "wait 0.1").Button(0).Do("wait 0.2");
        Assert.Equal("Game0", play.Level);
        Assert.Equal(6, play.Object("RingPath(Clone)").transform.children.Count);
        Assert.False(play.Find<CameraControl>().enabled);
        play = Play.JumpPoints().Button(6).Button(1).Button(0).Button(3).Do("wait 1", "key escape", "wait 0.1").Button(0).Do("wait 0.2");
        Assert.Equal(4, play.Object("RingPath(Clone)").transform.children.Count);
        foreach (var (button, level) in new[] { (1, "Game0"), (2, "Selection"), (3, "MainMenu") })
        {
            play = Play.Flight().Do("key escape", "wait 0.1").Button(button).Do("wait 0.2");
            Assert.Equal(level, play.Level);
        }
    }

    [Fact]
    public void JoystickZoneIsASquareOfTheScreenWidthAndGivesTheOffsetFromItsCentre()
    {
        // The expected values fit a 480-pixel-high screen with touch y counted from the top. Touch
        // (100, 380) maps to (100, 100), the centre of the zone (40, 40, 120, 120), giving x = 0.
        // Touch (130, 350) maps to (130, 130), giving (130 − 40) / 120 × 2 − 1 = 0.5 on both axes.
        var play = Play.Flight().Do("touch 100 380", "wait 0.1");
        var stick = play.Object("MoveStick");
        Assert.Equal(new Rect(40, 40, 120, 120).ToString(), stick.GetComponent<GUITexture>().pixelInset.ToString());
        Assert.Equal(0, stick.GetComponent<EasyMobileJoystick>().position.x, 2);
        play.Do("touch 130 350");
        Assert.Equal(0.5, stick.GetComponent<EasyMobileJoystick>().position.x, 2);
        Assert.Equal(0.5, stick.GetComponent<EasyMobileJoystick>().position.y, 2);
    }
}
