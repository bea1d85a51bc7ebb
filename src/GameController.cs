/*
 * Draws the in-game HUD from static score fields that other scripts update: a bar filled from
 * count, the points text, a multiplier label and a trick word. Start zeroes those statics for a
 * new run, and each OnGUI pass compares multi with multiOld to detect a change, which refreshes
 * the trick word through trickOK, plays a tick and raises the audio pitch.
 */
using System;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour
{
    public static string pIDTX;
    public static float count;
    public static int multi;
    /// <summary>
    /// Last multiplier seen by OnGUI; a difference from multi is the only trigger for trick words
    /// and the tick sound.
    /// </summary>
    private int multiOld;
    public static int rings;
    public AudioClip[] Sounds;
    public static int tricks;
    public Texture2D[] Textures;
    public GUISkin HUDSKin;
    private float barFill;
    public int Num1;
    public Transform[] PrefTricks;
    public Rect rect1;
    private string trickText;

    public virtual void Start() {
        GameController.pIDTX = "0";
        GameController.count = 0.0f;
        GameController.rings = 0;
        GameController.tricks = 0;
        this.multiOld = 0;
    }

    public virtual void OnGUI() {
        // The HUD, and the multiplier sound handling with it, is skipped whenever timeScale is not
        // exactly 1, so a change made then is handled on the next normal-speed pass.
        if (Time.timeScale != 1f)
            return;
        // The bar is full at count 5.6: count 2.8 gives barFill 0.5, so the group clips the bar
        // texture to half of Screen.width / 1.7.
        this.barFill = GameController.count / 5.6f;
        GUI.DrawTexture(new Rect(Screen.width / 5.95f, 0.0f, Screen.width / 1.45f, Screen.height / 8.5f), this.Textures[0]);
        GUI.BeginGroup(new Rect(Screen.width / 5.5f, -0.77f, this.barFill * (Screen.width / 1.7f), Screen.height / 24f));
        GUI.DrawTexture(new Rect(0.0f, -0.77f, Screen.width / 1.7f, Screen.height / 24f), this.Textures[1]);
        GUI.EndGroup();
        string multiText = null;
        string pointsText = MyGame.read(GameController.pIDTX);
        // multiText stays null at multi 0, is " X " at 1 and " X 3" at 3; the number appears only
        // from 2 upward.
        if (GameController.multi >= 1)
            multiText = multiText + " X ";
        if (GameController.multi >= 2)
            multiText = multiText + GameController.multi.ToString();
        if (this.multiOld != GameController.multi)
            this.trickText = this.trickOK(GameController.multi);
        GUI.skin = this.HUDSKin;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.skin.label.fontSize = (int) Mathf.Round(Screen.height / 22.65217f);
        GUI.Label(new Rect(Screen.width / 2.75f, Screen.height / 25.11f, Screen.width / 1.7f, Screen.height / 4.97f), pointsText);
        GUI.color = Color.yellow;
        GUI.Label(new Rect(Screen.width / 1.75f, Screen.height / 25.11f, Screen.width / 1.7f, Screen.height / 4.97f), multiText);
        GUI.color = Color.red;
        GUI.skin.label.alignment = TextAnchor.UpperCenter;
        GUI.Label(new Rect(Screen.width / 4.96f, Screen.height / 25.11f, Screen.width / 1.7f, Screen.height / 4.97f), trickText);
        GUI.color = Color.white;
        if (this.multiOld == GameController.multi)
            return;
        this.GetComponent<AudioSource>().PlayOneShot(this.Sounds[0]);
        // Pitch rises by 0.05 on every multiplier change, after the tick has already been played,
        // and returns to 1 only when multi drops to 0.
        this.GetComponent<AudioSource>().pitch = this.GetComponent<AudioSource>().pitch + 0.05f;
        this.multiOld = GameController.multi;
        if (GameController.multi == 0)
            this.GetComponent<AudioSource>().pitch = 1f;
    }

    /// <summary>
    /// Maps the milestones 5, 10, 15, 20, 25 and 30 to a word, playing Sounds[1] and storing the
    /// milestone in tricks so the same value is not announced twice in a row; any other value
    /// returns null, which clears the trick label.
    /// </summary>
    public virtual string trickOK(int multiplier) {
        string str = string.Empty;
        if (multiplier == 5 && multiplier != GameController.tricks) {
            this.GetComponent<AudioSource>().clip = this.Sounds[1];
            this.GetComponent<AudioSource>().Play();
            str = "nice";
            GameController.tricks = multiplier;
            return str;
        } else if (multiplier == 10 && multiplier != GameController.tricks) {
            this.GetComponent<AudioSource>().clip = this.Sounds[1];
            this.GetComponent<AudioSource>().Play();
            str = "awesome";
            GameController.tricks = multiplier;
            return str;
        } else if (multiplier == 15 && multiplier != GameController.tricks) {
            this.GetComponent<AudioSource>().clip = this.Sounds[1];
            this.GetComponent<AudioSource>().Play();
            str = "incredible";
            GameController.tricks = multiplier;
            return str;
        } else if (multiplier == 20 && multiplier != GameController.tricks) {
            this.GetComponent<AudioSource>().clip = this.Sounds[1];
            this.GetComponent<AudioSource>().Play();
            str = "fantastic";
            GameController.tricks = multiplier;
            return str;
        } else if (multiplier == 25 && multiplier != GameController.tricks) {
            this.GetComponent<AudioSource>().clip = this.Sounds[1];
            this.GetComponent<AudioSource>().Play();
            str = "sick";
            GameController.tricks = multiplier;
            return str;
        } else if (multiplier == 30 && multiplier != GameController.tricks) {
            this.GetComponent<AudioSource>().clip = this.Sounds[1];
            this.GetComponent<AudioSource>().Play();
            str = "wtf!!!";
            GameController.tricks = multiplier;
            return str;
        } else
            return null;
    }
}
