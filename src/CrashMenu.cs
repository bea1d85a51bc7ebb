/*
 * Runs the crash menu: OP is the selected entry, moved by the vertical axis or by the mouse over
 * the drawn strip, and a click or Fire3 on entries 2 to 5 plays a click, sets isLoad and runs
 * DestroyMap with a scene name. Once isLoad is set, input stops and OnGUI only draws the loading
 * background.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CrashMenu : MonoBehaviour
{
    public Texture2D[] Menu;
    private GameControl gameControl;
    private int OP;
    private int OP2;
    public AudioClip somHover;
    public AudioClip somClick;
    /// <summary>
    /// Earliest time for the next keyboard step; each step sets it 0.2 s ahead so a held axis does
    /// not race through the entries.
    /// </summary>
    private float btDelay;
    public Texture2D fundoLoad;
    private bool isLoad;

    public virtual void Start() {
        this.gameControl = (GameControl) GameObject.FindGameObjectWithTag("pointsControl").GetComponent("GameControl");
        this.OP = 1;
    }

    public virtual void Update() {
        if (this.isLoad)
            return;
        // Up steps OP down and wraps within 2 to 5: 3 goes to 2, 2 goes to 5, and the start value
        // 1 goes to 0 and then 5, so entry 1 is reachable only by the mouse; down wraps 5 back to
        // 2.
        if (Input.GetAxis("Vertical") > 0.2f && this.btDelay < Time.time && (this.OP >= 0 && this.OP <= 5)) {
            if (this.OP == 2)
                this.OP = 5;
            else
                this.OP = this.OP - 1;
            if (this.OP < 2)
                this.OP = 5;
            this.btDelay = Time.time + 0.2f;
        }
        if (Input.GetAxis("Vertical") < -0.2f && this.btDelay < Time.time && (this.OP >= 0 && this.OP <= 5)) {
            if (this.OP == 5)
                this.OP = 2;
            else
                this.OP = this.OP + 1;
            this.btDelay = Time.time + 0.2f;
        }
        if (Input.GetMouseButtonDown(0) || Input.GetButton("Fire3"))
            if (this.OP == 2) {
                // Entry 2 also sets restarted on GameControl before reloading Game; entry 3 loads
                // the same scene without it.
                this.gameControl.restarted = true;
                this.GetComponent<AudioSource>().PlayOneShot(this.somClick);
                this.isLoad = true;
                this.StartCoroutine(this.DestroyMap("Game"));
            }
        if (Input.GetMouseButtonDown(0) || Input.GetButton("Fire3"))
            if (this.OP == 3) {
                this.GetComponent<AudioSource>().PlayOneShot(this.somClick);
                this.isLoad = true;
                this.StartCoroutine(this.DestroyMap("Game"));
            }
        if (Input.GetMouseButtonDown(0) || Input.GetButton("Fire3"))
            if (this.OP == 4) {
                this.GetComponent<AudioSource>().PlayOneShot(this.somClick);
                this.isLoad = true;
                this.StartCoroutine(this.DestroyMap("Selection"));
            }
        if ((Input.GetMouseButtonDown(0) || Input.GetButton("Fire3")) && this.OP == 5) {
            this.GetComponent<AudioSource>().PlayOneShot(this.somClick);
            this.isLoad = true;
            this.StartCoroutine(this.DestroyMap("MainMenu"));
        }
    }

    public IEnumerator DestroyMap(string level) {
        // Only one object per tag is found and destroyed before the new scene starts loading.
        UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("Player"));
        UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("rocks"));
        UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("setOfTrees"));
        UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("SceneOBJ"));
        AsyncOperation async = UnityEngine.Application.LoadLevelAsync(level);
        yield return async;
    }

    public virtual void OnGUI() {
        if (this.isLoad)
            GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), this.fundoLoad);
        if (this.isLoad)
            return;
        int menuTop = Screen.height / 2 - 96;
        Rect theGUIRect = new Rect(106f, menuTop, 218f, 192f);
        GUI.BeginGroup(theGUIRect);
        // Menu images are strips of six 219-pixel frames; shifting by -219 * OP inside the
        // 218-wide group shows frame OP, e.g. x -657 for OP 3.
        GUI.DrawTexture(new Rect(219 * -this.OP, 0.0f, 1314f, 192f), this.Menu[GameControl.LanguageNum]);
        GUI.EndGroup();
        if (this.OP2 != this.OP) {
            this.GetComponent<AudioSource>().PlayOneShot(this.somHover);
            this.OP2 = this.OP;
        }
        if (!theGUIRect.Contains(Input.mousePosition))
            return;
        // Bands of vertical offset from the group's corner pick the entry: 0-33 is 5, 33-72 is 4,
        // 72-107 is 3, 107-146 is 2 and 146-187 is 1; an offset exactly on a band edge changes
        // nothing.
        Vector2 mouseOffset = (Vector2) Input.mousePosition - new Vector2(theGUIRect.x, theGUIRect.y);
        if (mouseOffset.y < 33f && mouseOffset.y > 0f)
            this.OP = 5;
        if (mouseOffset.y < 72f && mouseOffset.y > 33f)
            this.OP = 4;
        if (mouseOffset.y < 107f && mouseOffset.y > 72f)
            this.OP = 3;
        if (mouseOffset.y < 146f && mouseOffset.y > 107f)
            this.OP = 2;
        if (mouseOffset.y >= 187f || mouseOffset.y <= 146f)
            return;
        this.OP = 1;
    }
}
