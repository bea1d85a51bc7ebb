// The scenes, built as Unity would load them: objects, prefabs and resources, with the fields that the
// Inspector would set. Textures and clips are blank placeholders named after their field and index.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene by name when Engine.Frame calls Engine.Build after a load. Each case makes
/// fresh objects and takes the ones meant as prefabs or resources out of the scene with
/// Engine.Prefab.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Order is level order: Host opens Names[0] when no scene is named, and
    /// Application.LoadLevel(int) indexes this list. Names with no case in Build, such as Game0 and
    /// Game1, fall to its default and get the game scene.
    /// </summary>
    public static readonly string[] Names = { "Protect", "logo", "Name", "MainMenu", "options", "credits", "LoadingSC", "MapSelect", "LevelSelect",
        "Selection", "specials", "characters", "maps", "Game", "Game0", "Game1", "Controls", "Multiplayer", "LocalMultiplayer", "LevelEditor" };

    /// <summary>The store's product ids, as the scripts name them.</summary>
    public const string Store = "br.com.quavabex.dareup.dareup";
    /// <summary>
    /// Seven characters. Selection puts "Unlocked" in front of their product ids and the characters
    /// store appends a package, so both lists come to eight entries.
    /// </summary>
    public static readonly string[] Characters = { "cannedman", "flyingsquirrel", "arcanjo", "crazywolf", "spaceman", "gargula", "insect" };

    /// <summary>
    /// JumpPoints sizes GameControl.JPNames, each map's jump points, and the game scene's camera
    /// points and walls, so all of them keep the same length.
    /// </summary>
    public const int JumpPoints = 11, SpawnHeight = 250;

    static Texture2D T(string name) => new Texture2D { name = name };
    /// <summary>
    /// Placeholders are named by field and index: T("Menu", 16) gives Menu0 to Menu15.
    /// </summary>
    static Texture2D[] T(string field, int count) => Enumerable.Range(0, count).Select(i => T(field + i)).ToArray();
    static AudioClip A(string name) => new AudioClip { name = name };
    static AudioClip[] A(string field, int count) => Enumerable.Range(0, count).Select(i => A(field + i)).ToArray();

    /// <summary>
    /// The position is set as a world position before the parent is attached. The tag defaults to
    /// Untagged.
    /// </summary>
    static GameObject Obj(string name, Vector3 position = default, string tag = "Untagged", Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
    {
        // set runs right after AddComponent, inside Build, which Engine.Frame calls before it
        // wakes and starts scripts. Scripts therefore find these fields filled when Awake and
        // Start run.
        var c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false) => Add<BoxCollider>(g, b => { b.size = size; b.isTrigger = trigger; });

    /// <summary>A screen object with its script and the AudioSource the menus play their sounds on.</summary>
    static T Screen<T>(Action<T> set) where T : MonoBehaviour, new()
    {
        var g = Obj(typeof(T).Name);
        // The AudioSource is added before the script, so it is already on the object when the
        // script is set up and started.
        Add<AudioSource>(g);
        return Add(g, set);
    }

    public static void Build(string scene)
    {
        // scene is the spelling kept in Levels, since Engine.LoadLevel matches names ignoring case
        // and passes that entry on.
        switch (scene)
        {
            case "Protect":
                // pws and user get twenty-five slots each, and the edit strings start empty rather
                // than null.
                Add<Protect>(Obj("Protect"), p => { p.fundo = T("fundo"); p.pws = new string[25]; p.user = new string[25]; p.Style1 = new GUISkin(); p.stringToEdit = ""; p.stringToEdit2 = ""; });
                break;
            case "logo":
                Add<Inicial>(Obj("Inicial"), i => i.logo = T("logo"));
                var points = Obj("pointsControl", tag: "pointsControl");
                Add<AudioSource>(points, a => a.clip = A("intro"));
                // Two maps built by Map, each holding JumpPoints jump points with their ring path
                // prefabs.
                Add<GameControl>(points, g => { g.theMap = Enumerable.Range(0, 2).Select(Map).ToArray(); g.JPNames = new string[JumpPoints]; });
                break;
            case "Name":
                Add<Name>(Obj("Name"), n => { n.logo = T("logo"); n.skin = new GUISkin(); });
                break;
            case "MainMenu":
                Screen<MainSCamera>(m => { m.fundo = T("fundo"); m.Menu = T("Menu", 16); m.musicClip = A("musicClip"); m.somHover = A("somHover"); m.somClick = A("somClick"); });
                var man = Engine.Prefab(Obj("Homem", new Vector3(2, 0, 5), "Player"));
                // global::Animation is the game's own script of that name. The engine's
                // UnityEngine.Animation with the menu states is added next by Animated, so the man
                // carries both.
                Add<global::Animation>(man);
                Animated(man, "idle", "BackFlipP", "FrontFlip", "RollLeft");
                // Registered under this key so Resources.Load("Homem") returns the prefab.
                Engine.Resources["Homem"] = man;
                var back = Obj("Fundo");
                Add<FundoPingPong>(back);
                Add<Renderer>(back);
                Add<LoadIMG>(back, l => l.fundos = T("fundos", 2));
                // Fundo2 is a child of Fundo, so the Prefab call below takes it out of the scene
                // along with its parent.
                Add<Fundo2PingPong>(Obj("Fundo2", new Vector3(0, 3775, 0), parent: back.transform));
                // Prefab runs after every part is added, so the whole tree leaves the scene
                // together.
                Engine.Resources["Fundo"] = Engine.Prefab(back);
                break;
            case "options":
            case "credits":
                // options and credits share MenusBack. optionsSC is true only when loading
                // options.
                Screen<MenusBack>(m => { m.tela = T("tela", 2); m.Bts = T("Bts", 2); m.Bts2 = T("Bts2", 20); m.optionsSC = scene == "options"; m.somHover = A("somHover"); m.somClick = A("somClick"); });
                break;
            case "LoadingSC":
                Add<LoadingSC>(Obj("LoadingSC"), l => l.guiLoad = T("guiLoad", 4));
                break;
            case "MapSelect":
                Screen<MapLevel2>(m => { m.fundo = T("fundo", 2); m.Bts2 = T("Bts2", 4); m.somHover = A("somHover"); m.somClick = A("somClick"); });
                break;
            case "LevelSelect":
                Screen<SelectLevel1>(m => { m.fundo = T("fundo", 2); m.Bts2 = T("Bts2", 6); m.somHover = A("somHover"); m.somClick = A("somClick"); });
                break;
            case "Selection":
                Selection();
                break;
            case "specials":
                // The main specials screen has two links and no products, so isStore comes out
                // false.
                Specials(new[] { "characters", "maps" }, new string[0], 4, false, "MainMenu");
                break;
            case "characters":
                // Eight products: each character plus package01, each appended to Store with no
                // separator.
                Specials(new string[0], Characters.Append("package01").Select(c => Store + c).ToArray(), 16, false, "Selection");
                break;
            case "maps":
                // MapMenu is set on the returned script after Screen's set has run, still before
                // any frame starts it.
                Specials(new string[0], new[] { Store + "map1", Store + "noads" }, 4, true, "MapSelect").MapMenu = true;
                break;
            case "Controls":
                Screen<SelectControl>(s => { s.tela = T("tela", 2); s.Bts = T("Bts", 8); s.fundo = T("fundo", 2); s.somClick = A("somClick"); });
                break;
            case "Multiplayer":
            case "LocalMultiplayer":
                // Local is true only for LocalMultiplayer; the two scenes are otherwise the same.
                Add<NetPlay>(Obj("NetPlay"), n => n.Local = scene == "LocalMultiplayer");
                var netPlayer = Engine.Prefab(Obj("NetPlayer"));
                Box(netPlayer, Vector3.one);
                // Spawn gets the NetPlayer prefab and three start points, Start1 to Start3, at x
                // 0, 10 and 20.
                Add<Spawn>(Obj("Spawn"), s => { s.PlayGame = new[] { netPlayer.transform }; s.PositionsStart = Enumerable.Range(0, 3).Select(i => Obj("Start" + (i + 1), new Vector3(i * 10, 0, 0)).transform).ToArray(); });
                var view = Obj("NetView");
                Add<NetView>(view);
                Add<NetworkView>(view);
                break;
            case "LevelEditor":
                LevelEditor();
                break;
            default:
                // Every other name, Game, Game0 and Game1 among them, builds the game scene.
                Game();
                break;
        }
    }

    // A jump point's flight line: a straight flight from spawn point i passes (i * 100, SpawnHeight - 30t, 60t).
    static Vector3 Flight(int point, float t) => new Vector3(point * 100, SpawnHeight - 30 * t, 60 * t);

    /// <summary>
    /// Each map has JumpPoints jump points, all with idcode "0". Each point has three ring paths of
    /// 4, 6 and 8 rings (4 + 2k for k from 0 to 2), with totalRings matching the rings built.
    /// </summary>
    static maps Map(int map) => new maps
    {
        JumpPoints = Enumerable.Range(0, JumpPoints).Select(p => new jumpPoint
        {
            idcode = "0",
            ringPaths = Enumerable.Range(0, 3).Select(k => new ringPath { path = RingPath(p, 4 + 2 * k), totalRings = 4 + 2 * k }).ToArray()
        }).ToArray()
    };

    /// <summary>A ring path prefab: rings every half second of the jump point's flight line.</summary>
    static GameObject RingPath(int point, int rings)
    {
        var path = Obj("RingPath");
        // Ring j sits at t = j / 2 on the flight line: for point 2, ring 3 is at t 1.5, or (200,
        // 205, 90). Each ring is a 6-unit trigger box with a Ring script, and the whole path then
        // leaves the scene as a prefab.
        for (int j = 1; j <= rings; j++)
        {
            var ring = Obj("Ring" + j, Flight(point, j * 0.5f), parent: path.transform);
            Box(ring, new Vector3(6, 6, 6), true);
            Add<Ring>(ring);
        }
        return Engine.Prefab(path);
    }

    static SpecialsMenu Specials(string[] links, string[] products, int buttons, bool twoPerPage, string back)
    {
        return Screen<SpecialsMenu>(s =>
        {
            s.tela = T("tela", 2); s.Bts = T("Bts", 2); s.Bts2 = T("Bts2", buttons); s.setas = T("setas", 4); s.somHover = A("somHover");
            // isStore follows from whether any products were given.
            s.btsLink = links; s.compras = products; s.isStore = products.Length > 0; s.twoPerPage = twoPerPage; s.voltar = back;
        });
    }

    /// <summary>The character part materials: assets, made once and kept across loads.</summary>
    static Material[] parts;

    static void Selection()
    {
        var cam = Obj("SelectionCamera", new Vector3(0, 5, -10), "MainCamera");
        var colorMenu = Obj("colorMenu", new Vector3(-200, 4.86f, -1.8f));
        // Twelve swatches named 0 to 11, in four columns and three rows. Column i % 4 gives x
        // offsets -1.5 to 1.5 and row i / 4 gives y offsets 1, 0 and -1, so swatch 5 sits at
        // (-200.5, 4.86, -1.8).
        for (int i = 0; i < 12; i++) Box(Obj(i.ToString(), colorMenu.transform.position + new Vector3(-1.5f + i % 4, 1 - i / 4, 0), "ChooseColor", colorMenu.transform), new Vector3(0.8f, 0.8f, 0.8f));
        // Color1 to Color3 stand at y 6, 5 and 4.
        var buttons = Enumerable.Range(1, 3).Select(i => Obj("Color" + i, new Vector3(3, 7 - i, 0), "ColorBt")).ToArray();
        foreach (var b in buttons) Box(b, new Vector3(0.8f, 0.8f, 0.8f));
        Box(Obj("Backdrop", new Vector3(0, 5, 5)), new Vector3(40, 30, 1));
        // ??= makes the part materials only on the first Selection load, and later loads reuse the
        // same Material objects. parts[9] to parts[11] are color1 to color3.
        parts ??= new[] { "faixas", "faixasM", "blusa", "blusaM", "visor", "Para1", "Para2", "Mochila", "MochilaM", "color1", "color2", "color3" }.Select(n => new Material { name = n }).ToArray();
        for (int i = 1; i <= 8; i++)
        {
            var model = Obj("Model" + i, new Vector3(0, 4, 0), "Player");
            // Each model's three color children are given the shared color1 to color3 materials.
            for (int k = 0; k < 3; k++) Add<Renderer>(Obj("color" + (k + 1), model.transform.position, parent: model.transform), r => r.material = parts[9 + k]);
            // Kept as resources under SelectionModels/Model1 to SelectionModels/Model8.
            Engine.Resources["SelectionModels/Model" + i] = Engine.Prefab(model);
        }
        // Eight character prefabs, Player1 to Player8, each built with its own rig.
        var players = Enumerable.Range(0, 8).Select(Player).ToArray();
        Screen<Selections>(s =>
        {
            // Eight ids, one per model: index 0 is "Unlocked" and 1 to 7 are the characters'
            // product ids.
            s.InAppID = new[] { "Unlocked" }.Concat(Characters.Select(c => Store + c)).ToArray();
            s.locked = T("locked"); s.Bts = T("Bts", 8); s.setas = T("setas", 2); s.fundo = T("fundo", 2); s.style = new GUISkin();
            // modelsColor runs 3, 2, 1 in turn over the eight models.
            s.modelsToSelect = players; s.modelsColor = new[] { 3, 2, 1, 3, 2, 1, 3, 2 };
            // Twelve colors, one per swatch, left at their default value.
            s.colorMenu = colorMenu; s.linha = Obj("linha", new Vector3(-200, 0, 0)); s.buttonEnabled = buttons; s.colors = new Color[12];
            s.faixas = parts[0]; s.faixasM = parts[1]; s.blusa = parts[2]; s.blusaM = parts[3]; s.visor = parts[4]; s.Para1 = parts[5];
            s.Para2 = parts[6]; s.Mochila = parts[7]; s.MochilaM = parts[8]; s.color1 = parts[9]; s.color2 = parts[10]; s.color3 = parts[11];
            s.musicClip = A("musicClip"); s.somHover = A("somHover"); s.somClick = A("somClick");
            s.cameraObj = Add<Camera>(cam);
        });
    }

    static UnityEngine.Animation Animated(GameObject g, params string[] states)
    {
        // Each named state is read once through the indexer and the value discarded, so the read
        // is done only for what it does to the component.
        return Add<UnityEngine.Animation>(g, a => { foreach (var s in states) _ = a[s]; });
    }

    /// <summary>A character as the game scene spawns it, with its whole rig and the prefabs it makes.</summary>
    static Transform Player(int n)
    {
        var root = Obj("Player" + (n + 1), tag: "Player");
        // Gravity is off on the root's Rigidbody.
        Add<Rigidbody>(root, r => r.useGravity = false);
        Box(root, Vector3.one);
        Add<AudioSource>(root);
        // The wingsuit model carries fifteen flight, trick, parachute and landing states.
        var body = Animated(Obj("wingsuit", parent: root.transform), "idle", "Down", "left", "right", "BackFlipP", "FrontFlip", "RollLeft", "RollRight", "backC",
            "parachute", "parachuteBoth", "parachuteIdle", "parachuteLeft", "parachuteRight", "Pouso");
        var chute = Obj("parachute", parent: root.transform);
        // The parachute starts with its renderer off.
        Add<Renderer>(chute, r => r.enabled = false);
        var scale = Obj("parachuteScale", parent: root.transform);
        scale.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // The scale object's idle state does not start by itself. Its eight parts sit 3 up, at x
        // -4 to 3.
        Animated(scale, "idle").playAutomatically = false;
        for (int i = 0; i < 8; i++) Obj("part" + i, new Vector3(i - 4, 3, 0), parent: scale.transform);
        // Three pivots, at x -1, 0 and 1.
        var pivots = Enumerable.Range(0, 3).Select(i => Obj("pivot" + i, new Vector3(i - 1, 3, 0), parent: root.transform).transform).ToArray();
        Add<WingSingle>(root, w =>
        {
            w.wingsuitani = body; w.parachutePref = chute.transform; w.parachuteScale = scale.transform; w.ParachutePivots = pivots;
            // Each call builds new prefabs, so every one of the eight players gets its own crash
            // menu, pause menu, dead body and splash.
            w.CrashMenu = PauseMenu(true); w.PauseMenu = PauseMenu(false); w.dead = Dead(); w.Splash = Splash();
            w.Musics = A("Musics", 2); w.musicClip = A("musicClip"); w.musicWIN = A("musicWIN"); w.Style = new GUISkin();
            // ptsArray holds 39 steps of 100, from 100 to 3900.
            w.ptsArray = Enumerable.Range(1, 39).Select(i => i * 100).ToArray(); w.colorMat = new Material { name = "colorMat" };
            w.JoystickPrefab = Joystick(); w.PousoTiming = 0.5f;
        });
        return Engine.Prefab(root.transform);
    }

    static Transform PauseMenu(bool crash)
    {
        // The crash flag picks both the object's name and PauseMenu.crash.
        var g = Obj(crash ? "CrashMenu" : "PauseMenu", tag: "ScreenMenu");
        Add<AudioSource>(g);
        Add<PauseMenu>(g, p => { p.fundo = T("fundo", 5); p.fundoLoad = T("fundoLoad", 4); p.Bts2 = T("Bts2", 18); p.somHover = A("somHover"); p.somClick = A("somClick"); p.crash = crash; });
        return Engine.Prefab(g.transform);
    }

    static Transform Dead()
    {
        var root = Obj("dead");
        Add<Rigidbody>(root);
        Box(root, Vector3.one);
        var body = Obj("body", parent: root.transform);
        Add<AudioSource>(body);
        Box(body, Vector3.one);
        // The crash menu is a root of its own, not a child of dead. It therefore needs its own
        // Prefab call, made in Crash's set, to leave the scene.
        var menu = Obj("CrashMenu");
        Add<AudioSource>(menu);
        Add<CrashMenu>(menu, c => { c.Menu = T("Menu", 2); c.fundoLoad = T("fundoLoad"); c.somHover = A("somHover"); c.somClick = A("somClick"); });
        // Each Crash gets a fresh Splash prefab of its own.
        Add<Crash>(body, c => { c.Sounds = A("Sounds", 6); c.Splash = Splash(); c.CrashMenuPref = Engine.Prefab(menu.transform); });
        return Engine.Prefab(root.transform);
    }

    static Transform Splash()
    {
        var g = Obj("Splash");
        Add<AudioSource>(g);
        Add<ParticleEmitter>(g);
        Add<SoundSplash>(g, s => s.az = A("az", 2));
        Add<WaterDead>(g, w => w.timeDead = 2);
        return Engine.Prefab(g.transform);
    }

    /// <summary>The touch joystick: the move stick on the left, the trick stick on the right.</summary>
    static Transform Joystick()
    {
        var root = Obj("Joystick", tag: "Joystick");
        // Two sticks, at x 40 and x 640; an x below 400 picks the move stick. Each inset is 100
        // square at y 40, so the right one ends at 740 on the 800-wide screen.
        foreach (var x in new[] { 40, 640 })
        {
            var stick = Obj(x < 400 ? "MoveStick" : "TrickStick", parent: root.transform);
            Add<GUITexture>(stick, t => t.pixelInset = new Rect(x, 40, 100, 100));
            Add<EasyMobileJoystick>(stick);
            Add<RescaleBt>(stick);
        }
        return Engine.Prefab(root.transform);
    }

    static void Game()
    {
        // Registered before any object is built, so scripts loading Fonte, pause or parachute find
        // them.
        Engine.Resources["Fonte"] = new Font { name = "Fonte" };
        Engine.Resources["pause"] = T("pause");
        Engine.Resources["parachute"] = T("parachute");
        // The HUD is built live and then taken out as a prefab in the camera's set below, so after
        // Build it is not in the scene; CameraControl holds it as GC.
        var hud = Obj("GC", tag: "ScreenHUD");
        Add<AudioSource>(hud);
        Add<GameController>(hud, g => { g.Sounds = A("Sounds", 2); g.Textures = T("Textures", 2); g.HUDSKin = new GUISkin(); });
        var cam = Obj("Main Camera", tag: "MainCamera");
        Add<Camera>(cam);
        Add<AudioSource>(cam);
        Add<CameraControl>(cam, c =>
        {
            // Jump point i sits at Flight(i, 0), which is (i * 100, 250, 0).
            c.allPt = Enumerable.Range(0, JumpPoints).Select(i => Obj("JumpPoint" + (i + 1), Flight(i, 0)).transform).ToArray();
            // Camera poses sit 20 above and 30 behind each jump point, at (i * 100, 270, -30),
            // pitched 30 degrees down.
            c.CameraPOS = Enumerable.Range(0, JumpPoints).Select(i => Obj("CameraPOS" + (i + 1), Flight(i, 0) + new Vector3(0, 20, -30)).transform).ToArray();
            foreach (var pose in c.CameraPOS) pose.rotation = Quaternion.Euler(30, 0, 0);
            c.GC = Engine.Prefab(hud.transform);
            c.fundo = T("fundo", 4); c.Bts = T("Bts", 4); c.locked = T("locked", 4); c.Trophys = T("Trophys", 5); c.setas = T("setas", 2);
            c.btSelection = T("btSelection"); c.btSelectionInside = T("btSelectionInside"); c.theFont = new Font { name = "theFont" };
            c.musicClip = A("musicClip"); c.somHover = A("somHover"); c.somClick = A("somClick");
        });
        // SmoothFollow starts disabled, and the engine starts only enabled scripts, so it waits
        // until something enables it.
        Add<SmoothFollow>(cam, s => { s.enabled = false; s.useAngle = true; });
        // The canyon: a floor, and walls 5 units to each side of every flight line for its first 180 units.
        Box(Obj("Floor", new Vector3(500, -5, 500), "terrain"), new Vector3(1200, 10, 1400));
        // For jump point 3 the walls stand at x 294.5 and 305.5. Being 1 thick, their inner faces
        // are at 295 and 305, and they span z 0 to 180 and y 0 to 300.
        for (int i = 0; i < JumpPoints; i++)
            foreach (int side in new[] { -1, 1 })
                Box(Obj("Wall", new Vector3(i * 100 + side * 5.5f, 150, 90), "terrain"), new Vector3(1, 300, 180));
        // The floor covers x -100 to 1100 and z -200 to 1200, and the Hide wall stands just past
        // its far edge, at z 1200 to 1210.
        Box(Obj("Hide", new Vector3(500, 5, 1205), "hide"), new Vector3(1200, 30, 10));
        // The water trigger is 40 wide about x 100, so x 80 to 120 under jump point 1's flight
        // line. It runs from the floor top at y 0 up to y 3.
        Box(Obj("Water", new Vector3(100, 1.5f, 500), "water"), new Vector3(40, 3, 1400), true);
        // The trophy and its backdrop both start hidden, and TrophyRotate is handed the backdrop's
        // Renderer.
        var backdrop = Add<Renderer>(Obj("TrophyBack", new Vector3(0, 5, 600)), r => r.enabled = false);
        var trophy = Obj("Trophy", new Vector3(0, 5, 600), "Trophy");
        Add<Renderer>(trophy, r => r.enabled = false);
        Add<TrophyRotate>(trophy, t => t.fundo = backdrop);
        // Empty objects that exist only to carry these tags.
        Obj("setOfTrees", tag: "setOfTrees");
        Obj("rocks", tag: "rocks");
        Obj("SceneOBJ", tag: "SceneOBJ");
        Add<Propeler>(Obj("Propeler", new Vector3(20, 30, 100)));
        Add<MoinhoAni>(Obj("Moinho", new Vector3(40, 30, 100)));
        var fall = Obj("WaterFall", new Vector3(60, 30, 100));
        Add<Renderer>(fall);
        Add<WaterFall>(fall);
        var close = Obj("AnimationClose", new Vector3(0, 10, 200));
        Animated(close, "spin")["spin"].length = 3600;
        Add<AnimationClose>(close);
        Add<DontPlayWeak>(close);
        var music = Obj("SOUNDRAM");
        Add<AudioSource>(music);
        Add<SOUNDRAM>(music, s => s.Music = A("Music", 2));
        var sfx = Obj("SFXControl", new Vector3(0, 5, 300));
        Add<AudioSource>(sfx, a => a.clip = A("clip"));
        Add<SFXControl>(sfx);
    }

    static void LevelEditor()
    {
        // Same pose as a game camera position: 20 up, 30 back, pitched 30 degrees down.
        var cam = Obj("Main Camera", new Vector3(0, 20, -30), "MainCamera");
        cam.transform.rotation = Quaternion.Euler(30, 0, 0);
        Add<Camera>(cam);
        Add<CameraMove>(cam);
        var tree = Obj("Tree");
        Box(tree, new Vector3(1, 4, 1));
        // PlaceThings and PlaceRings both sit on the camera, holding a tree prefab and a one-ring
        // set prefab.
        Add<PlaceThings>(cam, p => p.arvores = new[] { Engine.Prefab(tree.transform) });
        var rings = Obj("RingSet");
        Add<Ring>(Box(Obj("Ring", new Vector3(0, 0, 0), parent: rings.transform), new Vector3(6, 6, 6), true).gameObject);
        // The pivot is a live object at (0, 10, 20), not a prefab.
        Add<PlaceRings>(cam, p => { p.rings = Engine.Prefab(rings.transform); p.pivot = Obj("pivot", new Vector3(0, 10, 20)).transform; });
        Box(Obj("Terrain", new Vector3(0, -5, 0), "terrain"), new Vector3(200, 10, 200));
        // The two walls stand either side of TestBOX at x 50, leaving 8 units between their inner
        // faces at 46 and 54.
        Box(Obj("WallLeft", new Vector3(45.5f, 5, 50), "terrain"), new Vector3(1, 10, 10));
        Box(Obj("WallRight", new Vector3(54.5f, 5, 50), "terrain"), new Vector3(1, 10, 10));
        Add<TestBOX>(Obj("TestBOX", new Vector3(50, 5, 50)));
        Obj("Dummy", new Vector3(0, 0, 20), "Player");
        Add<LookCamera>(Obj("LookCamera", new Vector3(10, 0, 0)));
        // Target is given the camera's transform.
        Add<Target>(Obj("Target", new Vector3(-10, 0, 0)), t => t.target = cam.transform);
    }
}
