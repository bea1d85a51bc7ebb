/*
 * Holds game-wide state: a persistent component carrying the map data, plus static settings such
 * as LanguageNum and Sfx that other scripts read. Awake keeps it across scenes, writes a default
 * Unlocked value, starts the ad plugin and resets currentMap; Start loads saved progress, then
 * picks the language and starts the billing plugin. SaveDATA and LoadDATA move the ring progress
 * of the first eleven jump points of maps 0 and 1 between theMap and PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class GameControl : MonoBehaviour
{
    public maps[] theMap;
    public static int currentMap;
    public int GameType;
    public int currentJP;
    public int currentRP;
    /// <summary>
    /// Set true by the crash menu's restart entry.
    /// </summary>
    public bool restarted;
    public static string userName = "Noname";
    public static bool Sfx;
    public static string Language = "None";
    public string[] JPNames;
    /// <summary>
    /// Index into per-language arrays used by the menus and screens: 0 when the system language is
    /// Portuguese, 1 otherwise.
    /// </summary>
    public static int LanguageNum;
    public static bool record;
    public static bool isAdmob;
    public static bool newRecord;
    public static bool finishedGame;
    public static bool finishedTrothy;
    public static bool JoystickOn = true;
    public static bool mobile = true;

    public virtual void Awake() {
        UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
        // Unlocked is written only when the key is missing, so an existing value is kept.
        if (!PlayerPrefs.HasKey("Unlocked"))
            PlayerPrefs.SetInt("Unlocked", 1);
        AdMobAndroid.init("YOUR_ADMOB_BANNER_UNIT_ID");
        AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        GameControl.currentMap = 0;
    }

    public virtual void Start() {
        this.LoadDATA();
        GameControl.Language = Application.systemLanguage.ToString();
        
        if (GameControl.Language == "Portuguese")
            GameControl.LanguageNum = 0;
        else
            GameControl.LanguageNum = 1;

        string publicKey = null;
        publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
        GoogleIAB.init(publicKey);
    }

    public virtual void SaveDATA() {
        string data = null;
        string data2 = null;
        int index;
        // Each jump point adds four '#'-terminated fields: idcode and the ringCleared of ring
        // paths 0, 1 and 2, so a map string holds 44 fields and ends in '#'; data starts null, and
        // C# concatenation treats that as empty.
        for (index = 0; index < 11; ++index) {
            data = data + (this.theMap[0].JumpPoints[index].idcode + "#" + this.theMap[0].JumpPoints[index].ringPaths[0].ringCleared.ToString() + "#");
            data = data + (this.theMap[0].JumpPoints[index].ringPaths[1].ringCleared.ToString() + "#");
            data = data + (this.theMap[0].JumpPoints[index].ringPaths[2].ringCleared.ToString() + "#");
        }
        for (index = 0; index < 11; ++index) {
            data2 = data2 + (this.theMap[1].JumpPoints[index].idcode + "#" + this.theMap[1].JumpPoints[index].ringPaths[0].ringCleared.ToString() + "#");
            data2 = data2 + (this.theMap[1].JumpPoints[index].ringPaths[1].ringCleared.ToString() + "#");
            data2 = data2 + (this.theMap[1].JumpPoints[index].ringPaths[2].ringCleared.ToString() + "#");
        }
        PlayerPrefs.SetString("PlayerData", data);
        PlayerPrefs.SetString("PlayerData2", data2);
    }

    public virtual void LoadDATA() {
        if (PlayerPrefs.HasKey("PlayerData")) {
            int jumpPoint = 0;
            int field = 0;
            string data = PlayerPrefs.GetString("PlayerData");
            // Splitting a full string on '#' gives 45 parts, the last one empty after the trailing
            // '#'; fields are read back in the order SaveDATA wrote them, with field advancing by
            // four per jump point.
            string[] parts = data.Split("#"[0]);
            for (; jumpPoint < 11; ++jumpPoint) {
                this.theMap[0].JumpPoints[jumpPoint].idcode = parts[field];
                ++field;
                this.theMap[0].JumpPoints[jumpPoint].ringPaths[0].ringCleared = UnityScript.Lang.UnityBuiltins.parseInt(parts[field]);
                ++field;
                this.theMap[0].JumpPoints[jumpPoint].ringPaths[1].ringCleared = UnityScript.Lang.UnityBuiltins.parseInt(parts[field]);
                ++field;
                this.theMap[0].JumpPoints[jumpPoint].ringPaths[2].ringCleared = UnityScript.Lang.UnityBuiltins.parseInt(parts[field]);
                ++field;
            }
        }
        if (PlayerPrefs.HasKey("PlayerData2")) {
            int jumpPoint = 0;
            int field = 0;
            string data = PlayerPrefs.GetString("PlayerData2");
            string[] parts = data.Split("#"[0]);
            for (; jumpPoint < 11; ++jumpPoint) {
                this.theMap[1].JumpPoints[jumpPoint].idcode = parts[field];
                ++field;
                this.theMap[1].JumpPoints[jumpPoint].ringPaths[0].ringCleared = UnityScript.Lang.UnityBuiltins.parseInt(parts[field]);
                ++field;
                this.theMap[1].JumpPoints[jumpPoint].ringPaths[1].ringCleared = UnityScript.Lang.UnityBuiltins.parseInt(parts[field]);
                ++field;
                this.theMap[1].JumpPoints[jumpPoint].ringPaths[2].ringCleared = UnityScript.Lang.UnityBuiltins.parseInt(parts[field]);
                ++field;
            }
        }
        // When neither key exists, the current in-memory values are written so later loads find
        // both strings; if only one key exists, the other is left unsaved.
        if (!PlayerPrefs.HasKey("PlayerData") && !PlayerPrefs.HasKey("PlayerData2"))
            this.SaveDATA();
    }
}
