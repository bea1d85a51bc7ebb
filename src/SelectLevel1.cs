/*
 * Shows the game-type menu. Start finds GameControl and, at most once per session, shows an AdMob
 * banner unless the no-ads key is stored. OnGUI offers two buttons that set GameType 0 or 1 and
 * route through LoadingSC to "Selection", plus a back button to "MapSelect".
 */
using UnityEngine;

public class SelectLevel1 : MonoBehaviour {
 public Texture2D[] fundo;
 public Texture2D[] Bts2;
 public Rect theRect;
 private GameControl GC;
 public AudioClip somHover;    
 public AudioClip somClick;
 private string lastAction = "";
	public void Start()
	{
		GC=GameObject.FindGameObjectWithTag("pointsControl").GetComponent("GameControl") as GameControl;
		
		// GameControl.isAdmob is static, so once the banner is created, later visits to this scene
		// skip creating another.
		if(!GameControl.isAdmob)
		if(!PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupnoads"))
		{
			AdMobAndroid.createBanner( AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter );
			GameControl.isAdmob=true;
		}
	}
public void OnGUI()
	{
		GUI.skin.button.normal.background=Bts2[0];
			GUI.skin.button.hover.background=Bts2[1];
			GUI.skin.button.active.background=Bts2[1];
		if(GUI.Button(new Rect(Screen.width/3.16f,Screen.height/5.7f,Screen.width/2.76f,Screen.height/5.1f),new GUIContent("", "2")))
			{
				GetComponent<AudioSource>().PlayOneShot(somHover);
				GC.GameType=0;
				LoadingSC.loadLevel="Selection";
				Application.LoadLevel("LoadingSC");
			}
			GUI.skin.button.normal.background=Bts2[2];
			GUI.skin.button.hover.background=Bts2[3];
			GUI.skin.button.active.background=Bts2[3];
		if(GUI.Button(new Rect(Screen.width/3.16f,Screen.height/2.01f,Screen.width/2.76f,Screen.height/5.1f),new GUIContent("", "2")))
			{
				GetComponent<AudioSource>().PlayOneShot(somHover);
				GC.GameType=1;
				LoadingSC.loadLevel="Selection";
				Application.LoadLevel("LoadingSC");
			}
		// The backdrop is drawn after the first two buttons, so it paints over them; they still
		// respond to clicks.
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), fundo[GameControl.LanguageNum]);
			GUI.skin.button.normal.background=Bts2[4];
			GUI.skin.button.hover.background=Bts2[5];
			GUI.skin.button.active.background=Bts2[4];
		if(GUI.Button(new Rect(Screen.width/70,Screen.height/45,Screen.width/6.49f,Screen.height/5.35f),new GUIContent("", "2")))
			{
				GetComponent<AudioSource>().PlayOneShot(somHover);
				LoadingSC.loadLevel="MapSelect";
				Application.LoadLevel("LoadingSC");
			}
			
		// Every button carries the tooltip "2", so GUI.tooltip turns non-empty while hovering one.
		// Comparing it with lastAction on Repaint plays the hover sound once per entry rather than
		// every frame.
		if(Event.current.type == EventType.Repaint)  
    	{
	      if(lastAction != GUI.tooltip)
	      {
	      	if(GUI.tooltip!="")
	      	{
	         	GetComponent<AudioSource>().PlayOneShot(somHover);	            
	        }
	         lastAction = GUI.tooltip;
	      }
    	}
	}

}
