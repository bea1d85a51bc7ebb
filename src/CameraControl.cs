/*
 * Runs the jump-point selection screen: the static index next picks a spawn point in allPt and a
 * camera pose in CameraPOS, and arrows, keys and axis input move it with wrap-around. Every move
 * recomputes the trophy image for the chosen ring path through CalcValores and the unlock state
 * through CalcValoresLast, reading ring counts from the GameControl on the pointsControl object.
 * StartGame spawns the ring path, the player and GC at the chosen point, turns on SmoothFollow and
 * disables this component. That stops its Update and OnGUI and unsubscribes the ad event.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	public static Transform jumpPt;
	/// <summary>
	/// Spawn points, one per jump point; next wraps over this length, so CameraPOS needs at least
	/// as many entries.
	/// </summary>
	public Transform[] allPt;
	public Transform[] CameraPOS;
	private SmoothFollow Sc;
	private float   buffer;
	/// <summary>
	/// Static, so the chosen jump point survives scene reloads; OnGUI also copies it to
	/// gameControl.currentJP on every pass.
	/// </summary>
	public static int next;
	public Transform PlayerChosen;
	public Transform GC;
	/// <summary>
	/// Backgrounds indexed by GameControl.LanguageNum, offset by 2 when GameType is not 0; locked
	/// uses the same scheme.
	/// </summary>
	public Texture2D[] fundo;
	public Texture2D[] Bts;
	public Texture2D[] locked;
	public GameControl gameControl;
	public int PtSelected;
	/// <summary>
	/// Static index into the current jump point's ringPaths; reset to 0 on every point change.
	/// </summary>
	public static int PathSelected = 0;
	
	/// <summary>
	/// Indexed by IMGTrophy, which CalcValores sets from 0 to 4, so five textures are needed.
	/// </summary>
	public Texture2D[] Trophys;

	/// <summary>
	/// Divisor of Screen.width that places the selection overlay on the chosen path button.
	/// </summary>
	private float buttonX;

	private AudioSource Music;
	public AudioClip musicClip;
	public AudioClip somHover;
	public AudioClip somClick;
	
	/// <summary>
	/// Tooltip seen on the last repaint; a change to a non-empty tooltip triggers the hover sound.
	/// </summary>
	private string lastAction = string.Empty;
	public int IMGTrophy = 0;
	public Texture2D[] setas;

	public Texture2D btSelection;
	public Texture2D btSelectionInside;
	public Rect theRect;

	public GameObject KamIni;
	public Texture2D gamec;
	
	public Font theFont;
	
	public bool isConnected;
	/// <summary>
	/// True when the previous jump point is cleared enough; when false, the start button is hidden
	/// and the lock image is drawn.
	/// </summary>
	public bool trothysOK;
	
	private Rect theText;
	private Rect theText2;
	
	/// <summary>
	/// While set, Update and OnGUI return at once.
	/// </summary>
	private bool isAdShowing;
	
	void Awake () {

	}
	
	/// <summary>
	/// The interstitial is shown only if no banner is up and the no-ads key is absent from
	/// PlayerPrefs. Subscribing here and unsubscribing in OnDisable removes the handler once
	/// StartGame disables this component.
	/// </summary>
	void  OnEnable (){
		if (!GameControl.isAdmob) if (!PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupnoads")){
			AdMobAndroid.displayInterstital();
			isAdShowing = true;
		}
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
	}

	void OnDisable(){
		AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
	}

	void Start () {
		isAdShowing = false;
		theText = new Rect(Screen.width/2.93f,Screen.height/5.89f,Screen.width/2.67f,Screen.height/2.72f);
		
		theText2 = new Rect(Screen.width/3.12f,Screen.height/5.83f,Screen.width/2.67f,Screen.height/2.72f);
		// Without the persistent pointsControl object there is no GameControl or music source, so
		// the first scene is loaded instead.
		if(!GameObject.FindGameObjectWithTag("pointsControl")){
			Application.LoadLevel (0);
		}else{
			Music = (AudioSource)GameObject.FindGameObjectWithTag("pointsControl").GetComponent("AudioSource");
			// The screen music replaces whatever clip is playing unless that clip is named intro.
			if(Music.clip.name != "intro"){
				Music.Stop();
				Music.volume = 1.0f;
				Music.clip = musicClip;
				Music.Play();
			}

			
			buttonX = 2.79f;
			
			Sc = (SmoothFollow)gameObject.GetComponent("SmoothFollow");
			buffer = 0;
			
			PlayerChosen = Selections.modelSelected;
			gameControl = (GameControl)GameObject.FindGameObjectWithTag("pointsControl").GetComponent("GameControl");
			
			// After a restart the previous path is reused and play begins at once, skipping the
			// menu; clearing the flag makes the next visit show the menu.
			if(gameControl.restarted){
				PathSelected = gameControl.currentRP;
				StartGame(gameControl.GameType);
				gameControl.restarted = false;
			} else {
				if (!GameControl.isAdmob){ 
					if (!PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupnoads")){
						// GameControl.isAdmob records the banner, so later visits don't create
						// another and the start button knows to destroy it.
						AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter);
						GameControl.isAdmob = true;
					}
				}
			
				PathSelected = 0;
				CalcValores();
				trothysOK = CalcValoresLast();
			}
		}
	}
	
	
	void interstitialDismissingScreenEvent (){
		isAdShowing = false;
	}
	void Update () {
		if(isAdShowing)	return;


		// The camera snaps to the pose for the current point every frame rather than easing toward
		// it.
		transform.position = CameraPOS[next].position;
		transform.rotation = CameraPOS[next].rotation;
		// buffer holds the earliest time of the next axis step, so a held stick moves one point
		// per half second; going left from 0 wraps to the last point.
		if(Input.GetAxis ("Horizontal") < -0.20f && buffer < Time.time){
			if(next > 0)
				next-=1;
			else
				next = allPt.Length-1;
			buffer = Time.time+0.5f;
			PathSelected = 0;
			audio.PlayOneShot(somClick);
			CalcValores();
			trothysOK = CalcValoresLast();
		}
		if(Input.GetAxis ("Horizontal") > 0.20f && buffer < Time.time){
			if(next < allPt.Length-1)
				next+=1;
			else
				next = 0;
			buffer = Time.time+0.5f;
			PathSelected = 0;
			audio.PlayOneShot(somClick);
			CalcValores();
			trothysOK = CalcValoresLast();
		}
		// A successful StartGame disables this component, which stops further polling.
		if(trothysOK && (Input.GetButton ("Fire3") || Input.GetKeyDown("return"))){
			StartGame(gameControl.GameType);
		}
		if(Input.GetButton("Fire1") || Input.GetKeyDown("escape")){
			Application.LoadLevel("Selection");
		}
	}
	
	void OnGUI() {
		if(isAdShowing)	return;
		
		if(gameControl.GameType == 0)
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fundo[GameControl.LanguageNum]);
		else
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fundo[GameControl.LanguageNum+2]);
		
		//###### SETAS DE MUDANÇA DE ÁREA

		GUI.skin.button.normal.background = setas[1];
		GUI.skin.button.hover.background = setas[1];
		GUI.skin.button.active.background = setas[1];
		// GUI.skin is shared, so each button's backgrounds are set just before it is drawn; the
		// tooltip text gives the button a non-empty tooltip for the hover sound.
		if(GUI.Button(new Rect(Screen.width/38.53f,Screen.height/2.62f,Screen.width/7.58f,Screen.height/4.63f),new GUIContent(string.Empty, "3"))){
			if(next > 0)
				next-=1;
			else
				next = allPt.Length-1;
			PathSelected = 0;
			CalcValores();
			trothysOK = CalcValoresLast();
			audio.PlayOneShot(somClick);
		}
		
		GUI.skin.button.normal.background = setas[0];
		GUI.skin.button.hover.background = setas[0];
		GUI.skin.button.active.background = setas[0];
		
		if(GUI.Button(new Rect(Screen.width/1.2f,Screen.height/2.62f,Screen.width/7.58f,Screen.height/4.63f),new GUIContent(string.Empty, "2"))){
			if(next < allPt.Length-1)
				next+=1;
			else
				next = 0;
			PathSelected = 0;
			CalcValores();
			trothysOK = CalcValoresLast();
			audio.PlayOneShot(somClick);	
		}
		
		//####### BOTÕES
		
		GUI.skin.button.normal.background = Bts[0];
		GUI.skin.button.hover.background = Bts[1];
		GUI.skin.button.active.background = Bts[0];

		// Goes back through the LoadingSC scene, which reads LoadingSC.loadLevel to know its
		// target.
		if(GUI.Button(new Rect(Screen.width/70,Screen.height/45,Screen.width/6.49f,Screen.height/5.35f),new GUIContent(string.Empty, "2"))){
			audio.PlayOneShot(somHover);
			LoadingSC.loadLevel = "Selection";
			Application.LoadLevel("LoadingSC");
		}
			
		
		GUI.skin.button.normal.background = Bts[2];
		GUI.skin.button.hover.background = Bts[3];
		GUI.skin.button.active.background = Bts[2];
		
		// trothysOK is checked first, so a locked point draws no start button at all; the banner
		// is destroyed only when this button starts play.
		if(trothysOK && GUI.Button (new Rect(Screen.width/1.2f,Screen.height/1.27f,Screen.width/6.49f,Screen.height/5.35f),new GUIContent(string.Empty, "2"))){
			audio.PlayOneShot(somHover);
			StartGame(gameControl.GameType);
			if (GameControl.isAdmob){
				AdMobAndroid.destroyBanner();
				GameControl.isAdmob = false;
			}
		}
		
		GUI.skin.button.normal.background = null;
		GUI.skin.button.hover.background = null;
		GUI.skin.button.active.background = null;
		
		if(gameControl.GameType == 0){
			GUI.skin.button.normal.background = btSelection;
			GUI.skin.button.hover.background = btSelection;
			GUI.skin.button.active.background = btSelection;
			// Maps PathSelected to the x divisor of its button, so the highlight drawn later
			// overlays the chosen one.
			if(PathSelected == 0)
				buttonX = 2.89f;
			if(PathSelected == 1)
				buttonX = 2.13f;
			if(PathSelected == 2)
				buttonX = 1.68f;
			
			//DIAMOND 1
			GUI.DrawTexture(new Rect(Screen.width/1.66f,Screen.height/5.57f,Screen.width/14.74f,Screen.height/6.8f),Trophys[IMGTrophy]);
		}
		if(gameControl.GameType == 0){
			// Picking a path updates gameControl.currentRP, which Start reuses after a restart;
			// trothysOK is not recomputed because it depends only on the previous point.
			if(GUI.Button(new Rect(Screen.width/2.89f,Screen.height/1.463f,Screen.width/14.2f,Screen.width/14.2f),string.Empty)){
				PathSelected = 0;
				gameControl.currentRP = 0;
				CalcValores();
				audio.PlayOneShot(somClick);
			}
			
			if(GUI.Button(new Rect(Screen.width/2.13f,Screen.height/1.463f,Screen.width/14.2f,Screen.width/14.2f),string.Empty)){
				PathSelected = 1;
				gameControl.currentRP = 1;
				CalcValores();
				audio.PlayOneShot(somClick);
			}
			
			if(GUI.Button(new Rect(Screen.width/1.68f,Screen.height/1.463f,Screen.width/14.2f,Screen.width/14.2f),string.Empty)){
				PathSelected = 2;
				gameControl.currentRP = 2;
				CalcValores();
				audio.PlayOneShot(somClick);
			}
			
			GUI.DrawTexture(new Rect(Screen.width/buttonX,Screen.height/1.463f,Screen.width/14.2f,Screen.width/14.2f),btSelectionInside);
			
			
		}
		
		
		
		GUI.skin.button.normal.background = null;
		GUI.skin.button.active.background = null;
		GUI.skin.button.hover.background = null;
		
		//##### BUTTON SOUND HOVER OVER EFFECT START LIKE THIS
		if(Event.current.type == EventType.Repaint && lastAction != GUI.tooltip){
			if (GUI.tooltip != string.Empty)
				audio.PlayOneShot(somHover);
			lastAction = GUI.tooltip;
		}
		//##### BUTTON SOUND HOVER OVER EFFECT END
		
		//##### NUMERO DO MAPA
		
		GUI.skin.label.font = theFont;
		GUI.skin.label.fontSize = (int)(Screen.width/26.77f);
		
		if(gameControl.GameType == 0){
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.skin.label.normal.textColor = Color.black;
			// Drawn twice, black offset by 2 pixels and then white, to give the point number a
			// shadow; the number shown is one-based.
			GUI.Label(new Rect(theText.x+2,theText.y+2,theText.width,theText.height),(next+1).ToString());
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(theText,(next+1).ToString());
		}else{
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.skin.box.alignment = TextAnchor.UpperLeft;
			GUI.skin.label.normal.textColor = Color.black;
			GUI.Label(new Rect(theText2.x+2,theText2.y+2,theText2.width,theText2.height),(next+1).ToString());
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(theText2,(next+1).ToString());
		}
		
		gameControl.currentJP = next;

		//###### LOCK IMAGEM
		if(!trothysOK){
			if(gameControl.GameType == 0)
				GUI.DrawTexture(new Rect(Screen.width/4.07f,Screen.height/4.54f,Screen.width/1.97f,Screen.height/3.45f),locked[GameControl.LanguageNum]);
			else
				GUI.DrawTexture(new Rect(Screen.width/4.07f,Screen.height/4.54f,Screen.width/1.97f,Screen.height/3.45f),locked[GameControl.LanguageNum+2]);
		}
		
	}
	
	/// <summary>
	/// Type 1 spawns only the player and GC. Type 0 also spawns the selected ring path's prefab,
	/// and does nothing if the point has no ring paths, leaving the menu active. On any spawn,
	/// SmoothFollow takes over the camera and this component is disabled.
	/// </summary>
	public void StartGame(int a){
		gameControl.currentRP = PathSelected;
		if (a == 1)
		{
			Instantiate(PlayerChosen,allPt[next].position,allPt[next].rotation);
			Instantiate(GC);
			Sc.enabled = true;
			this.enabled = false;
		}
		
		
		if(a == 0 && gameControl.theMap[GameControl.currentMap].JumpPoints[next].ringPaths.Length > 0){
			Instantiate(gameControl.theMap[GameControl.currentMap].JumpPoints[next].ringPaths[PathSelected].path);
			Instantiate(PlayerChosen,allPt[next].position,allPt[next].rotation);
			Instantiate(GC);
			Sc.enabled = true;
			this.enabled = false;
		}
	}
	
	/// <summary>
	/// Grades the selected path by the share of rings cleared, with thresholds truncated to whole
	/// rings. With 20 rings, 65%, 75% and 90% give 13, 15 and 18: 0–12 cleared gives trophy 0,
	/// 13–14 gives 1, 15–17 gives 2, 18–19 gives 3 and 20 gives 4. A point with no ring paths gets
	/// 0.
	/// </summary>
	public void CalcValores(){
		if(gameControl.theMap[GameControl.currentMap].JumpPoints[next].ringPaths.Length > 0){
			var total = gameControl.theMap[GameControl.currentMap].JumpPoints[next].ringPaths[PathSelected].totalRings;
			var cleared = gameControl.theMap[GameControl.currentMap].JumpPoints[next].ringPaths[PathSelected].ringCleared;
			
			int lower;
			int upper;
			
			IMGTrophy = 0;
			lower = (int)(total*0.65f);
			upper = (int)(total*0.75f);
			if(cleared >= lower && cleared < upper){
				IMGTrophy = 1;
			}
			lower = (int)(total*0.75f);
			upper = (int)(total*0.9f);
			if(cleared >= lower && cleared < upper){
				IMGTrophy = 2;
			}
			lower = (int)(total*0.9f);
			if(cleared >= lower && cleared < total){
				IMGTrophy = 3;
			}
			if(cleared == total){
				IMGTrophy = 4;
			}
			
		}else{
			IMGTrophy = 0;
		}
	}
	
	/// <summary>
	/// The first point is always unlocked. Any other point needs each of the first three ring paths
	/// of the previous point at or above 65% of its rings, truncated; with 20 rings that means 13
	/// cleared on every path. A previous point with no ring paths leaves pathsCleared at 0, so the point
	/// stays locked, and one with ring paths must have at least three of them.
	/// </summary>
	public bool CalcValoresLast(){
		var unlock = false;
		int pathsCleared = 0;
		if(next == 0)
			unlock = true;
		else{
			int lower;
			if(next-1>=0 && gameControl.theMap[GameControl.currentMap].JumpPoints[next-1].ringPaths.Length > 0){
				for(var i=0;i<3;i++){
					var total = gameControl.theMap[GameControl.currentMap].JumpPoints[next-1].ringPaths[i].totalRings;
					var cleared = gameControl.theMap[GameControl.currentMap].JumpPoints[next-1].ringPaths[i].ringCleared;
					lower = (int)(total*0.65f);
					if(cleared >= lower){
						pathsCleared++;
					}
				}
			}
			
			if(pathsCleared != 3){
				unlock = false;
			}else{
				unlock = true;
			}
		}
		
		return unlock;
	}
}
