/*
 * Shows a pause or end-of-run menu over the game scene through immediate-mode GUI. Start pauses
 * time and mutes the player's audio unless crash is set. Four buttons then restart the current map
 * (two variants), go to the Selection scene or go to MainMenu; each clears GameControl's static
 * result flags, removes the HUD and runs DestroyMap. A fifth resume button, drawn only outside
 * crash mode, undoes the pause and destroys the menu. Once a level change starts, isLoad makes
 * OnGUI draw only a loading image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PauseMenu : MonoBehaviour
{
    private GameControl gameControl;
    public Texture2D[] fundo;
    public AudioClip somHover;
    public AudioClip somClick;
    public AudioSource getPlayer;
    private float btDelay;
    public Texture2D[] fundoLoad;
    public Texture2D[] Bts2;
    /// <summary>
    /// When true the menu acts as an end-of-run screen: time keeps running, the player stays
    /// unmuted and no resume button is drawn.
    /// </summary>
    public bool crash;
    /// <summary>
    /// Set by every level-changing button so the remaining frames show the loading image instead of
    /// the buttons.
    /// </summary>
    private bool isLoad;
    public void Start()
    {
        gameControl=GameObject.FindGameObjectWithTag("pointsControl").GetComponent("GameControl") as GameControl;
        // Prefers the Player-tagged object's AudioSource, falling back to the JustLook one; if
        // neither exists, getPlayer keeps its Inspector value.
        if (GameObject.FindGameObjectWithTag("Player"))
        {
            getPlayer=GameObject.FindGameObjectWithTag("Player").GetComponent("AudioSource") as AudioSource;
        }
        else if(GameObject.FindGameObjectWithTag("JustLook"))
        {
            getPlayer=GameObject.FindGameObjectWithTag("JustLook").GetComponent("AudioSource") as AudioSource;
        }
        
        // Muting and freezing time happen only outside crash mode, and the resume button, also
        // drawn only outside crash mode, reverses both.
        if(!crash) getPlayer.mute=true;
        if(!crash) Time.timeScale=0;
    }

    /// <summary>
    /// Destroys the first object found under each of four tags, then loads the named scene
    /// asynchronously; the coroutine finishes when the load completes.
    /// </summary>
    public IEnumerator DestroyMap(string level)
    {
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        Destroy(GameObject.FindGameObjectWithTag("rocks"));
        Destroy(GameObject.FindGameObjectWithTag("setOfTrees"));
        Destroy(GameObject.FindGameObjectWithTag("SceneOBJ"));
        AsyncOperation async=Application.LoadLevelAsync(level);
        yield return async;
    }
    
    
    public void OnGUI()
    {
        if(isLoad)
        {
            // Loading images come in pairs per language, with touch at 2n and joystick at 2n+1;
            // for example, LanguageNum 1 with a joystick uses index 3.
            if(GameControl.JoystickOn)
            {
                 GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundoLoad[1+GameControl.LanguageNum*2]);
            }
            else  GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundoLoad[0+GameControl.LanguageNum*2]);
        }
        else
        {
            // Outside crash mode, or in crash mode before finishedTrothy, fundo[4] is the
            // backdrop. A finished game in crash mode then paints a language image on top: index n
            // for a new record, otherwise 2+n.
            if(crash&&!GameControl.finishedTrothy)  GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundo[4]);
             if(!crash)  GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundo[4]);
             if(crash&&GameControl.finishedGame)
                if(GameControl.newRecord)GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundo[GameControl.LanguageNum]);
                else GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundo[2+GameControl.LanguageNum]);
        
            // Bts2 holds ten textures per language, with a normal/hover pair for each of the four
            // main buttons (offsets 0–7); the hover image doubles as the pressed image.
            GUI.skin.button.normal.background=Bts2[0+GameControl.LanguageNum*10];
                GUI.skin.button.hover.background=Bts2[1+GameControl.LanguageNum*10];
                GUI.skin.button.active.background=Bts2[1+GameControl.LanguageNum*10];
            // Sizes scale with the screen; on 1920x1080 this button sits at about (188, 255) and
            // measures 505x133.
            if(GUI.Button(new Rect(Screen.width/10.21f,Screen.height/4.23f,Screen.width/3.8f,Screen.height/8.14f),"")
                )
            {
                GetComponent<AudioSource>().PlayOneShot(somHover);
                // Time.timeScale is global and survives scene loads, so it must be restored before
                // leaving the paused state.
                Time.timeScale=1;
                isLoad=true;
                // The only difference from the next button is that this sets restarted, where that
                // one zeroes currentRP; both reload "Game" plus the current map number.
                gameControl.restarted=true;
                GameControl.newRecord=false ;
                GameControl.finishedGame=false;
                GameControl.finishedTrothy=false;
                // The HUD is removed by tag before the scene swap, alongside the objects
                // DestroyMap removes.
                Destroy(GameObject.FindGameObjectWithTag("ScreenHUD"));
                StartCoroutine(DestroyMap("Game"+GameControl.currentMap));
            }
                GUI.skin.button.normal.background=Bts2[2+GameControl.LanguageNum*10];
                GUI.skin.button.hover.background=Bts2[3+GameControl.LanguageNum*10];
                GUI.skin.button.active.background=Bts2[3+GameControl.LanguageNum*10];
            if(GUI.Button(new Rect(Screen.width/10.21f,Screen.height/2.67f,Screen.width/3.8f,Screen.height/8.14f),"")
                )
            {
                GetComponent<AudioSource>().PlayOneShot(somHover);
                Time.timeScale=1;
                gameControl.currentRP=0;
                isLoad=true;
                GameControl.newRecord=false ;
                GameControl.finishedGame=false;
                GameControl.finishedTrothy=false;
                Destroy(GameObject.FindGameObjectWithTag("ScreenHUD"));
                StartCoroutine(DestroyMap("Game"+GameControl.currentMap));
            }
                GUI.skin.button.normal.background=Bts2[4+GameControl.LanguageNum*10];
                GUI.skin.button.hover.background=Bts2[5+GameControl.LanguageNum*10];
                GUI.skin.button.active.background=Bts2[5+GameControl.LanguageNum*10];
            if(GUI.Button(new Rect(Screen.width/10.21f,Screen.height/1.96f,Screen.width/3.8f,Screen.height/8.14f),"")
                )
            {
                GetComponent<AudioSource>().PlayOneShot(somHover);
                Time.timeScale=1;
                isLoad=true;
                // This button plays both the hover and the click clips.
                GetComponent<AudioSource>().PlayOneShot(somClick);
                GameControl.newRecord=false ;
                GameControl.finishedGame=false;
                GameControl.finishedTrothy=false;
                Destroy(GameObject.FindGameObjectWithTag("ScreenHUD"));
                StartCoroutine(DestroyMap("Selection"));
            }
                GUI.skin.button.normal.background=Bts2[6+GameControl.LanguageNum*10];
                GUI.skin.button.hover.background=Bts2[7+GameControl.LanguageNum*10];
                GUI.skin.button.active.background=Bts2[7+GameControl.LanguageNum*10];
            if(GUI.Button(new Rect(Screen.width/10.21f,Screen.height/1.55f,Screen.width/3.8f,Screen.height/8.14f),"")
                )
            {
                GetComponent<AudioSource>().PlayOneShot(somHover);
                Time.timeScale=1;
                isLoad=true;
                GameControl.newRecord=false;
                GameControl.finishedGame=false;
                GameControl.finishedTrothy=false;
                Destroy(GameObject.FindGameObjectWithTag("ScreenHUD"));
                StartCoroutine(DestroyMap("MainMenu"));
            }
            
            
            // The resume button uses Bts2 entries 8 and 9 with no language offset.
            if(!crash){
                GUI.skin.button.normal.background=Bts2[8];
                GUI.skin.button.hover.background=Bts2[8];
                GUI.skin.button.active.background=Bts2[9];
            if(GUI.Button(new Rect(Screen.width/70,Screen.height/45,Screen.width/6.49f,Screen.height/5.35f),"")
                )
            {
                GetComponent<AudioSource>().PlayOneShot(somHover);
                Time.timeScale=1;
                // Unmuting here matches the mute applied in Start, which also happens only when
                // crash is false.
                getPlayer.mute=false;
                GameControl.newRecord=false;
                GameControl.finishedGame=false;
                GameControl.finishedTrothy=false;
                // Destroying only the menu's own object returns to the running game without
                // reloading anything.
                Destroy(gameObject);
            }
            }
         
            
           
         }
        
    }
       
}
