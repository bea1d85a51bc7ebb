/*
 * Tests the saving rules: how stored text is encoded, the trophy thresholds on a ring path, the
 * unlock check for the next jump point, and whether a weaker flight keeps the saved record. Saved
 * progress is passed in as a PlayerData string built by Play.Saved, with its fields separated by
 * #. For that reason, encoded values must never contain #.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ScoresAndNamesAreStoredEncodedAndReadBackUnchanged()
    {
        // The second sample mixes non-ASCII letters, a space, # and a CJK character, so the round
        // trip covers more than digits.
        foreach (var text in new[] { "1234567", "João #2\u4e2d" })
        {
            string code = MyGame.write(text);
            Assert.NotEqual(text, code);
            Assert.DoesNotContain("#", code);
            Assert.Equal(text, MyGame.read(code));
        }
        // Reading "0" gives back "0"; untouched fields in a saved record hold 0.
        Assert.Equal("0", MyGame.read("0"));
    }

    [Fact]
    public void TrophyThresholdsAreSixtyFiveSeventyFiveNinetyAndAllRings()
    {
        var play = Play.JumpPoints();
        var path = play.Find<GameControl>().theMap[0].JumpPoints[0].ringPaths[2];
        Assert.Equal(8, path.totalRings);
        // Each pair is the number of rings cleared out of 8, followed by the trophy index expected
        // after the seventh button is clicked.
        foreach (var (cleared, trophy) in new[] { (4, 0), (5, 1), (6, 2), (7, 3), (8, 4) })
        {
            path.ringCleared = cleared;
            play.Button(6);
            Assert.Equal(trophy, play.Find<CameraControl>().IMGTrophy);
        }
    }

    [Fact]
    public void APointUnlocksOnlyWhenEachPathOfThePreviousHasSixtyFivePercent()
    {
        // The saved first point has the path values 2, 3 and 4; raising the last one to 5 is
        // expected to set trothysOK.
        var play = Play.JumpPoints(0, ("PlayerData", Play.Saved("0#2#3#4#"))).Button(1);
        Assert.False(play.Find<CameraControl>().trothysOK);
        play = Play.JumpPoints(0, ("PlayerData", Play.Saved("0#2#3#5#"))).Button(1);
        Assert.True(play.Find<CameraControl>().trothysOK);
    }

    [Fact]
    public void AWorseFlightKeepsTheSavedRingsAndScore()
    {
        string best = MyGame.write("999999");
        // The saved record begins with the encoded 999999 and 4 rings. After a flight ended with
        // space and 30 s, the record must still begin with those same characters.
        var play = Play.JumpPoints(0, ("PlayerData", Play.Saved(best + "#4#0#0#"))).Button(3).Do("key space", "wait 30");
        Assert.Equal(best + "#4#", PlayerPrefs.GetString("PlayerData").Substring(0, best.Length + 3));
    }

    [Fact]
    public void PointsBelowTheRecordKeepItAndShowTheNoRecordScreen()
    {
        string best = MyGame.write("999999");
        // With game type 1, the idcode keeps the encoded record and no win music is logged. The
        // fundo3 backdrop is drawn showing 999999.
        var play = Play.JumpPoints(1, ("PlayerData", Play.Saved(best + "#0#0#0#"))).Button(3).Do("key space", "wait 30");
        Assert.Equal(best, play.Find<GameControl>().theMap[0].JumpPoints[0].idcode);
        Assert.False(play.Logged("musicWIN"));
        Assert.Contains("Texture (0, 0, 800, 480) fundo3", play.Screen);
        Assert.Contains("\"999999\"", play.Screen);
    }
}
