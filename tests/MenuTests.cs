/*
 * Drives the menu scenes through the Play harness and checks where they lead. Tests start from new
 * Play() (the access gate), a named level, or Play.Menus with a system language and saved
 * PlayerPrefs pairs. They click, type, move the mouse or press drawn buttons by index, then check
 * the loaded level, the drawn GUI strings, the Log and PlayerPrefs. GoogleIAB.purchaseProduct
 * refuses every purchase one frame later, so successful purchases are produced by Bought, which
 * raises GoogleIABManager.purchaseSucceededEvent directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void AccessGateRefusesAWrongLogin()
    {
        // The clicks focus the user field, then the password field, then press the login button. A
        // second login press must also leave the level on Protect.
        var play = new Play().Do("click 350 215", "type bob", "click 350 250", "type x", "click 370 285", "wait 0.1");
        Assert.Contains("\"Wrong password or username try again.\"", play.Screen);
        Assert.Equal("Protect", play.Level);
        play.Do("click 370 285", "wait 0.1");
        Assert.Equal("Protect", play.Level);
    }

    [Fact]
    public void SplashDrawsTheLogoThenLoadsTheMainMenuAfterThreeSeconds()
    {
        // At 2.9 s the logo level is still showing; by 3.1 s the main menu has loaded.
        var play = new Play("logo").Do("wait 2.9");
        Assert.Contains("Texture (0, 0, 800, 480) logo", play.Screen);
        Assert.Equal("logo", play.Level);
        play.Do("wait 0.2");
        Assert.Equal("MainMenu", play.Level);
    }

    [Fact]
    public void PlayerNameKeepsLettersAndDigitsAndFillsTheFieldNextTime()
    {
        // Typing "Ana-Maria^ 2" must save "AnaMaria2": the hyphen, caret and space are dropped.
        // Submitting an empty field must save "SemNome".
        var play = new Play("Name").Do("click 360 250", "type Ana-Maria^ 2", "click 360 290", "wait 0.1");
        Assert.True(play.Logged("prefs: PlayerName = AnaMaria2"));
        Assert.Equal("AnaMaria2", GameControl.userName);
        Assert.True(play.Logged("load MainMenu"));
        play.Do("load Name", "wait 0.1");
        Assert.Contains("TextField (350, 240, 100, 20) \"AnaMaria2\"", play.Screen);
        play.Do("click 360 250", "type", "click 360 290");
        Assert.True(play.Logged("prefs: PlayerName = SemNome"));
    }

    [Fact]
    public void SavedProgressIsWrittenOnTheFirstRunAndReadBackLater()
    {
        var play = Play.Menus();
        // On a first run, eleven "0#0#0#0#" records (88 characters) are written, together with
        // Unlocked = 1.
        Assert.True(play.Logged("prefs: Unlocked = 1"));
        Assert.Equal(string.Concat(Enumerable.Repeat("0#0#0#0#", 11)), PlayerPrefs.GetString("PlayerData"));
        Assert.NotNull(play.Object("pointsControl"));
        Assert.Equal(1, GameControl.LanguageNum);

        // The same saved text goes to PlayerData and PlayerData2. It must be read back into the
        // maps and left unchanged in PlayerPrefs. The system language is Portuguese here, and
        // LanguageNum is expected to be 0.
        string saved = Play.Saved("$0041#3#4#5#");
        play = Play.Menus(SystemLanguage.Portuguese, ("PlayerData", saved), ("PlayerData2", saved));
        var control = play.Find<GameControl>();
        Assert.Equal("$0041", control.theMap[1].JumpPoints[0].idcode);
        Assert.Equal(new[] { 3, 4, 5 }, control.theMap[0].JumpPoints[0].ringPaths.Select(p => p.ringCleared));
        Assert.Equal(saved, PlayerPrefs.GetString("PlayerData"));
        Assert.Equal(0, GameControl.LanguageNum);
    }

    [Fact]
    public void MainMenuPlayRemovesTheCharacterAndGoesThroughLoadingToMapSelect()
    {
        var play = Play.Menus();
        Assert.NotNull(play.Object("Homem(Clone)"));
        // Play must remove the character model first, then pass through LoadingSC before MapSelect
        // is reached.
        play.Button(0).Do("wait 0.1");
        Assert.True(play.Logged("destroy Homem(Clone)"));
        Assert.True(play.Logged("load LoadingSC"));
        Assert.Equal("MapSelect", play.Level);
    }

    [Fact]
    public void MainMenuButtonsLoadOptionsCreditsAndSpecials()
    {
        var play = Play.Menus();
        foreach (var (button, level) in new[] { (1, "options"), (2, "credits"), (3, "specials") })
        {
            // Each button leaves the main menu, so MainMenu is reloaded before every press.
            play.Do("load MainMenu", "wait 0.1").Button(button).Do("wait 0.1");
            Assert.Equal(level, play.Level);
        }
    }

    [Fact]
    public void MainMenuReplacesOtherMusicRemovesTheBannerAndPlaysTheHoverSound()
    {
        var play = Play.Menus();
        Assert.True(play.Logged("sound: pointsControl plays intro"));
        Assert.False(play.Logged("plays musicClip"));
        play.Do("load MapSelect", "wait 0.1");
        Assert.True(AdMobAndroid.BannerShown);
        // Putting a different clip on the music source makes MainMenu switch back to musicClip.
        // Before that, only the intro clip had played.
        play.Find<GameControl>().GetComponent<AudioSource>().clip = new AudioClip { name = "other" };
        play.Do("load MainMenu", "wait 0.1");
        Assert.True(play.Logged("sound: pointsControl plays musicClip"));
        Assert.False(AdMobAndroid.BannerShown);
        Assert.False(GameControl.isAdmob);
        // The log is cleared so that only the two mouse moves count. Both moves stay over the same
        // button, so just one hover sound is expected.
        play.Log.Clear();
        play.Do("move 100 190", "move 110 200");
        Assert.Single(play.Log.ToString().Split('\n'), l => l.Contains("somHover"));
    }

    [Fact]
    public void LoadingScreenLoadsItsLevelAndDrawsThePictureForControlsAndLanguage()
    {
        var play = Play.Menus();
        // loadLevel is set before LoadingSC loads, because that screen loads whatever level is
        // named there.
        LoadingSC.loadLevel = "MapSelect";
        play.Do("load LoadingSC");
        Assert.Contains("guiLoad3", play.Screen);
        play.Do("wait 0.1");
        Assert.Equal("MapSelect", play.Level);
        play = Play.Menus(SystemLanguage.Portuguese);
        GameControl.JoystickOn = false;
        LoadingSC.loadLevel = "MapSelect";
        play.Do("load LoadingSC");
        // Portuguese with the joystick off gives guiLoad0, where the defaults gave guiLoad3.
        Assert.Contains("guiLoad0", play.Screen);
    }

    [Fact]
    public void OptionsSetControlsMusicAndSoundEffects()
    {
        var play = Play.Menus().Do("load options", "wait 0.1");
        var music = play.Find<GameControl>().GetComponent<AudioSource>();
        // Buttons come in pairs: 0/1 turn the joystick off/on, 2/4 mute/unmute the music and 3/5
        // set/clear Sfx. Setting Sfx goes with a muted MenusBack source.
        play.Button(0);
        Assert.False(GameControl.JoystickOn);
        Assert.Contains("Bts216", play.Do("wait 0.1").Screen);
        play.Button(1);
        Assert.True(GameControl.JoystickOn);
        play.Button(2);
        Assert.True(music.mute);
        play.Button(4);
        Assert.False(music.mute);
        play.Button(3);
        Assert.True(GameControl.Sfx);
        Assert.True(play.Find<MenusBack>().GetComponent<AudioSource>().mute);
        play.Button(5);
        Assert.False(GameControl.Sfx);
        play.Button(6).Do("wait 0.1");
        Assert.Equal("MainMenu", play.Level);
    }

    [Fact]
    public void CreditsGoBackToTheMainMenu()
    {
        var play = Play.Menus().Do("load credits", "wait 0.1");
        Assert.Equal(1, GUI.Drawn.Count(d => d.StartsWith("Button")));
        play.Button(0).Do("wait 0.1");
        Assert.Equal("MainMenu", play.Level);
    }

    [Fact]
    public void MapSelectOpensMapOneAndSendsALockedMapTwoToTheStore()
    {
        var play = Play.Menus().Do("load MapSelect", "wait 0.1");
        // Button 1 (the locked second map) must open the maps store, button 0 the level select for
        // map 0, and button 2 the main menu.
        Assert.Contains("Texture (251.6, 219.2, 296.3, 126.6) Bts23", play.Screen);
        play.Button(1).Do("wait 0.1");
        Assert.Equal("maps", play.Level);
        play.Do("load MapSelect", "wait 0.1").Button(0).Do("wait 0.1");
        Assert.Equal("LevelSelect", play.Level);
        Assert.Equal(0, GameControl.currentMap);
        play.Do("load MapSelect", "wait 0.1").Button(2).Do("wait 0.1");
        Assert.Equal("MainMenu", play.Level);
    }

    [Fact]
    public void LevelSelectSetsTheGameType()
    {
        // Button 1 sets GameType 1 and opens Selection; button 0 sets GameType 0; button 2 goes
        // back to MapSelect.
        var play = Play.Menus().Do("load LevelSelect", "wait 0.1").Button(1).Do("wait 0.1");
        Assert.Equal(1, play.Find<GameControl>().GameType);
        Assert.Equal("Selection", play.Level);
        play.Do("load LevelSelect", "wait 0.1").Button(0).Do("wait 0.1");
        Assert.Equal(0, play.Find<GameControl>().GameType);
        play.Do("load LevelSelect", "wait 0.1").Button(2).Do("wait 0.1");
        Assert.Equal("MapSelect", play.Level);
    }

    [Fact]
    public void SelectionCyclesTheCharactersWithWrap()
    {
        var play = Play.Menus().Do("load Selection", "wait 0.1");
        // Eight presses of Button(1) must come round to the first model again, and one Button(0)
        // must wrap back to the eighth.
        for (int i = 0; i < 8; i++) play.Button(1);
        play.Do("wait 0.1");
        Assert.Equal("Model1(Clone)", GameObject.FindGameObjectWithTag("Player").name);
        Assert.Equal("Player1", Selections.modelSelected.name);
        play.Button(0).Do("wait 0.1");
        Assert.Equal("Model8(Clone)", GameObject.FindGameObjectWithTag("Player").name);
        Assert.Equal(new[] { true, true, false }, play.Find<Selections>().buttonEnabled.Select(b => b.active));
        play.Do("axis Horizontal 1", "axis Horizontal 0");
        Assert.Equal("Player8", Selections.modelSelected.name);
        // The 0.5 s wait separates the two axis pulses; after it, Horizontal -1 must step from
        // Player8 to Player7.
        play.Do("wait 0.5", "axis Horizontal -1", "axis Horizontal 0");
        Assert.Equal("Player7", Selections.modelSelected.name);
    }

    [Fact]
    public void SelectionSendsALockedCharacterToTheStoreAndPlaysTheFreeOne()
    {
        // The second character is locked, so its start button (3) leads to the characters store.
        // On reloading Selection, the free first character is shown and starts Game0.
        var play = Play.Menus().Do("load Selection", "wait 0.1").Button(1).Do("wait 0.1");
        Assert.Contains(" locked", play.Screen);
        play.Button(3).Do("wait 0.1");
        Assert.Equal("characters", play.Level);
        play.Do("load Selection", "wait 0.1");
        Assert.DoesNotContain(" locked", play.Screen);
        play.Button(3).Do("wait 0.1");
        Assert.Equal("Game0", play.Level);
        play.Do("load Selection", "wait 0.1", "key escape", "wait 0.1");
        Assert.Equal("MainMenu", play.Level);
    }

    [Fact]
    public void SelectionRecoloursThePartPickedInThreeD()
    {
        // The first click opens the colour menu; the second picks colors[5] for the stripes and
        // color2 and moves the menu away to x = -200. The colour must survive leaving Selection
        // and coming back.
        var play = Play.Menus().Do("load Selection", "wait 0.1", "click 525 240", "click 280 247");
        var selection = play.Find<Selections>();
        Assert.Equal(selection.colors[5], selection.faixas.color);
        Assert.Equal(selection.colors[5], selection.color2.color);
        Assert.NotEqual(selection.colors[5], selection.blusa.color);
        Assert.Equal(-200, selection.colorMenu.transform.position.x);
        play.Do("load LevelSelect", "load Selection", "wait 0.1");
        Assert.Equal(selection.colors[5], play.Object("color2").GetComponent<Renderer>().material.color);
        play.Do("click 525 240", "click 100 100");
        Assert.Equal(-200, play.Find<Selections>().colorMenu.transform.position.x);
    }

    [Fact]
    public void StoreBuyingIsRefusedAndUnlocksNothing()
    {
        var play = Play.Menus().Do("load specials", "wait 0.1").Button(0).Do("wait 0.1");
        Assert.Equal("characters", play.Level);
        // The refusal must not be logged straight away, only after one more frame (wait 0.02). No
        // product key may be written.
        play.Button(0);
        Assert.False(play.Logged("refused"));
        play.Do("wait 0.02");
        Assert.True(play.Logged("billing: purchase of " + Scenes.Store + "cannedman refused"));
        Assert.False(PlayerPrefs.HasKey(Scenes.Store + "cannedman"));
        play.Button(4).Do("wait 0.1");
        Assert.Equal(1, play.Find<SpecialsMenu>().pagNum);
        play.Button(3);
        Assert.Equal(0, play.Find<SpecialsMenu>().pagNum);
        play.Button(5).Do("wait 0.1");
        Assert.Equal("Selection", play.Level);
    }

    /// <summary>
    /// The event cannot be raised from outside GoogleIABManager, so its private static delegate
    /// field, which has the event's name, is read by reflection and invoked. With no handler
    /// subscribed the value is null and nothing happens.
    /// </summary>
    static void Bought(string product)
    {
        var field = typeof(GoogleIABManager).GetField("purchaseSucceededEvent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        ((System.Action<string>)field.GetValue(null))?.Invoke(product);
    }

    [Fact]
    public void StorePurchasesSetTheKeyDimTheItemAndRemoveTheBanner()
    {
        var play = Play.Menus().Do("load maps", "wait 0.1");
        Assert.True(AdMobAndroid.BannerShown);
        // A purchase is started with Button(1); then the reported success must store the key,
        // remove the banner and dim the item to alpha 0.3.
        play.Button(1);
        Bought(Scenes.Store + "noads");
        play.Do("wait 0.1");
        Assert.True(PlayerPrefs.HasKey(Scenes.Store + "noads"));
        Assert.False(AdMobAndroid.BannerShown);
        Assert.Contains("bg=Bts23 alpha=0.3", play.Screen);

        play.Do("load characters", "wait 0.1", "wait 0.1").Do("click 700 230", "click 700 230", "wait 0.1").Button(1);
        Bought(Scenes.Store + "package01");
        // The two clicks at (50, 230) undo the two page turns at (700, 230). Every background
        // whose name starts with Bts2 must then be drawn dimmed.
        play.Do("wait 0.1", "click 50 230", "click 50 230", "wait 0.1");
        Assert.All(GUI.Drawn.Where(d => d.Contains("bg=Bts2")), d => Assert.EndsWith("alpha=0.3", d));
    }

    [Fact]
    public void StoreDimsThePackageOnceMoreThanFourCharactersAreOwned()
    {
        // Owning the first five characters must dim Bts215 and leave Bts213 drawn without any
        // alpha.
        var owned = Scenes.Characters.Take(5).Select(c => (Scenes.Store + c, "1")).ToArray();
        var play = Play.Menus(SystemLanguage.English, owned).Do("load characters", "wait 0.1", "click 700 230", "click 700 230", "wait 0.1");
        Assert.Contains("bg=Bts215 alpha=0.3", play.Screen);
        Assert.DoesNotContain("bg=Bts213 alpha", play.Screen);
    }

    [Fact]
    public void ControlSelectSetsTheModeAndLoadsTheGame()
    {
        // Button 0 clears JoystickOn and loads the game through LoadingSC; button 1 sets it again.
        var play = Play.Menus().Do("load Controls", "wait 0.1").Button(0).Do("wait 0.1");
        Assert.False(GameControl.JoystickOn);
        Assert.True(play.Logged("load LoadingSC"));
        Assert.Equal("Game", play.Level);
        play.Do("load Controls", "wait 0.1").Button(1);
        Assert.True(GameControl.JoystickOn);
    }

    [Fact]
    public void BannerIsCreatedOnceAndNoAdIsShownWhenNoAdsIsOwned()
    {
        // Three menus in a row must create the banner only once. Starting Game0 then shows an
        // interstitial.
        var play = Play.Menus().Do("load MapSelect", "load LevelSelect", "load Selection", "wait 0.1");
        Assert.Single(play.Log.ToString().Split('\n'), l => l == "admob: banner created");
        play.Do("load MainMenu", "load Game0", "wait 0.1");
        Assert.True(play.Logged("admob: interstitial shown"));
        // With the noads product owned, no banner is created and starting Game0 shows no
        // interstitial.
        play = Play.Menus(SystemLanguage.English, (Scenes.Store + "noads", "1")).Do("load MapSelect", "load LevelSelect", "load Selection", "wait 0.1");
        Assert.False(play.Logged("admob: banner created"));
        play.Button(3).Do("wait 0.1");
        Assert.Equal("Game0", play.Level);
        Assert.False(play.Logged("admob: interstitial shown"));
    }
}
