/*
 * Checks scene pieces that are driven by time and settings: the menu character's animations,
 * background and decoration motion, audio choices and the trophy display. Each test reaches its
 * scene through Play.Menus or Play.JumpPoints, then advances simulated time with wait commands. It
 * then compares transforms, renderer state or the name of the playing animation against values
 * worked out from the elapsed time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PieceTests
{
    /// <summary>
    /// Returns the object's Animation component; its Playing holds the current clip name, or null
    /// once the animation is stopped.
    /// </summary>
    static UnityEngine.Animation Engine(GameObject g) => g.GetComponent<UnityEngine.Animation>();

    [Fact]
    public void MenuCharacterFlipsEveryFiveSecondsAndIdlesOtherwise()
    {
        var play = Play.Menus();
        var man = Engine(play.Object("Homem(Clone)"));
        Assert.Equal("idle", man.Playing);
        // Seeds UnityEngine.Random with the first seed below 99 whose first Next(0, 6) returns 0,
        // so the roll at the five-second mark picks BackFlipP instead of idle.
        UnityEngine.Random.rng = new System.Random(Enumerable.Range(0, 99).First(s => new System.Random(s).Next(0, 6) == 0));
        play.Do("wait 5");
        Assert.Equal("BackFlipP", man.Playing);
        // A further 1.1 s is enough for the flip to end and idle to resume.
        play.Do("wait 1.1");
        Assert.Equal("idle", man.Playing);
    }

    [Fact]
    public void DontPlayWeakStopsTheAnimationOnAnIPhone3GS()
    {
        var play = Play.JumpPoints();
        Assert.Equal("spin", Engine(play.Object("AnimationClose")).Playing);
        // The generation is set before Game0 is reloaded, so the piece stops its animation at load
        // and Playing reads null.
        iPhoneSettings.generation = iPhoneGeneration.iPhone3GS;
        play.Do("load Game0", "wait 0.1");
        Assert.Null(Engine(play.Object("AnimationClose")).Playing);
    }

    [Fact]
    public void MenuBackgroundsMoveAndShowTheLanguagesTexture()
    {
        var play = Play.Menus(SystemLanguage.Portuguese);
        var back = play.Object("Fundo(Clone)");
        Assert.Equal("fundos0", back.GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(Mathf.PingPong(Time.time / 8, 0.7f), back.transform.position.x, 3);
        play.Do("wait 4");
        // After the rise to 0.7 the x position falls back. If time were 7.1, then 7.1 / 8 =
        // 0.8875, so x = 0.7 - 0.1875 = 0.5125.
        Assert.Equal(0.7f - (Time.time / 8 - 0.7f), back.transform.position.x, 3);
        var second = play.Object("Fundo2").transform;
        float y = second.position.y;
        play.Do("wait 1");
        // Fundo2 climbs 8 units a second.
        Assert.Equal(y + 8, second.position.y, 1);
        second.position = new Vector3(0, 3781, 0);
        play.Do("wait 0.02");
        // One 0.02 s step from y = 3781 is expected to end at 3754.91 rather than 3781.16, so past
        // that height the background wraps back down.
        Assert.Equal(3754.91f, second.position.y, 2);
    }

    [Fact]
    public void GameDecorationsTurnScrollAndPlayAsSet()
    {
        var play = Play.JumpPoints();
        float propeller = play.Object("Propeler").transform.eulerAngles.z, mill = play.Object("Moinho").transform.eulerAngles.z;
        play.Do("wait 0.1");
        // In 0.1 s the propeller turns 100 degrees (1000 a second), taken modulo 360, and the mill
        // turns 5 degrees (50 a second).
        Assert.Equal((propeller + 100) % 360, play.Object("Propeler").transform.eulerAngles.z, 1);
        Assert.Equal(mill + 5, play.Object("Moinho").transform.eulerAngles.z, 1);
        // The waterfall's bump-map y offset tracks half the elapsed time.
        Assert.Equal(Time.time * 0.5f, play.Object("WaterFall").GetComponent<Renderer>().material.offsets["_BumpMap"].y, 3);
        Assert.Contains(play.Object("SOUNDRAM").GetComponent<AudioSource>().clip.name, new[] { "Music0", "Music1" });
        Assert.False(Engine(play.Object("AnimationClose")).enabled);
        // AnimationClose starts disabled, and is enabled 4 s after the fourth button is pressed.
        play.Button(3).Do("wait 4");
        Assert.True(Engine(play.Object("AnimationClose")).enabled);
    }

    [Fact]
    public void SoundEffectsOffMutesTheSfxSource()
    {
        // The options screen's fourth button is pressed before Game0 loads, after which the SFX
        // clip is logged as muted.
        var play = Play.Menus().Do("load options", "wait 0.1").Button(3).Do("load Game0", "wait 0.1");
        Assert.True(play.Logged("sound: SFXControl plays clip (muted)"));
    }

    [Fact]
    public void TrophySpinsAndShowsItsBackdropOnceShown()
    {
        var play = Play.JumpPoints().Do("wait 0.1");
        var trophy = play.Object("Trophy");
        Assert.Equal(0, trophy.transform.eulerAngles.y);
        trophy.GetComponent<Renderer>().enabled = true;
        play.Do("wait 0.1");
        // The trophy does not turn while its renderer is off; once it is shown, 0.1 s gives 10
        // degrees (100 a second) and TrophyBack is enabled.
        Assert.Equal(10, trophy.transform.eulerAngles.y, 1);
        Assert.True(play.Object("TrophyBack").GetComponent<Renderer>().enabled);
    }
}
