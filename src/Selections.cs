/*
 * Runs the character selection screen: the arrow buttons, the horizontal axis and clicks in the 3D
 * scene pick a model, recolor its parts and lead to the game or back. Start needs an object tagged
 * pointsControl and sets up the first model. After that, OnGUI and Update share MSelect, colorSet
 * and MaterialSel. Every model change goes through ChangeRender, which swaps the preview object,
 * and HowManyColors, which shows the part buttons. Clicking a part button sets MaterialSel, and a
 * later swatch click passes its index to ColorChange.
 */
using UnityEngine;
using System;

[Serializable]
public class Selections : MonoBehaviour
{
    /// <summary>
    /// Per-model purchase keys looked up in PlayerPrefs by MSelect; a model is playable when its
    /// key or the package key exists.
    /// </summary>
    public string[] InAppID;
    public Texture2D locked;
    public Texture2D[] Bts;
    public Transform[] modelsToSelect;
    /// <summary>
    /// Count of recolorable parts per model, indexed like modelsToSelect; HowManyColors reads it.
    /// </summary>
    public int[] modelsColor;
    public Texture2D[] setas;
    public Texture2D buyButton;
    [NonSerialized]
    static public Transform modelSelected;
    public GameObject colorMenu;
    public GameObject linha;
	public Material faixas;
	public Material faixasM;
	public Material blusa;
	public Material blusaM;
	public Material visor;
	public Material Para1;
	public Material Para2;
	public Material Mochila;
	public Material MochilaM;
    public Material color1;
    public Material color2;
    public Material color3;
    public Texture2D[] fundo;
    public GUISkin style;
    /// <summary>
    /// Time before which axis input is ignored; set half a second ahead after each axis step.
    /// </summary>
    float buffer;
    public GameObject[] buttonEnabled;
    public Color[] colors;
    AudioSource Music;
    public AudioClip musicClip;
    public AudioClip somHover;
    public AudioClip somClick;
    /// <summary>
    /// Tooltip seen at the previous repaint, so the hover sound plays once per change rather than
    /// every frame.
    /// </summary>
    private string lastAction = "";
    /// <summary>
    /// ModelsNum is the last valid index of modelsToSelect; MSelect is the current index.
    /// </summary>
    int ModelsNum, MSelect;
    public int colorSet, BtSet;

	Rect Rect1, Rect2, Rect3, Rect4, Rect5;
    /// <summary>
    /// Part being recolored, 1 to 3; reset to 1 on every model change.
    /// </summary>
    int MaterialSel;
    bool isMenuOpened;
    public Camera cameraObj;
    public Rect theRect;
    public Rect[] btRect;
    //Start is called before the first frame update
	public virtual void  Start ()
	{
        // The banner is created only once per run, through the shared GameControl flag, and only
        // when that PlayerPrefs key is absent.
        if (GameControl.isAdmob == false)
        {
            if (!PlayerPrefs.HasKey("br.com.quavabex.dareup.dareupnoads"))
            {
                AdMobAndroid.createBanner(AdMobAndroidAd.Banner, AdMobAdPlacement.BottomCenter);
                GameControl.isAdmob = true;
            }

        }
        // Without the pointsControl object, scene 0 is loaded and setup stops here, since the
        // music source below comes from that object.
        if (!GameObject.FindGameObjectWithTag("pointsControl"))
        {
            Application.LoadLevel(0);
            return;
        }
        modelSelected = modelsToSelect[0]; //set default model
        ChangeRender(0);
        SetColors();
        // sethe music
        Music = GameObject.FindGameObjectWithTag("pointsControl").GetComponent("AudioSource") as AudioSource;
        // Music keeps playing while the clip named intro is loaded; any other clip is replaced by
        // this screen's track at full volume.
        if (Music.clip.name != "intro")
        {
            Music.Stop();
            Music.volume = 1;
            Music.clip = musicClip;
            Music.Play();
        }

        ModelsNum = modelsToSelect.Length - 1;
        MSelect = 0;
        MaterialSel = 1;
        colorSet = modelsColor[MSelect];
        isMenuOpened = false;
    }
    //Sset the color
	public virtual void  SetColors() {
		// Fills twelve fixed opaque colors at indices 0 to 11, so colors needs at least twelve
		// slots; swatch names index into it.
		colors[0] = new Color (0.649f, 0, 0, 1);
		colors[1] = new Color (0.672f, 0.24f, 0, 1);
		colors[2] = new Color (1, 0.818f, 0, 1);
		colors[3] = new Color (0.084f, 0.537f, 0.1f, 1);
		colors[4] = new Color (0.084f, 0.537f, 0.48f, 1);
		colors[5] = new Color (0.084f, 0.328f, 0.537f, 1);
		colors[6] = new Color (0.305f, 0.183f, 0.5f, 1);
		colors[7] = new Color (0.97f, 0.384f, 0.864f, 1);
		colors[8] = new Color (0.471f, 0.463f, 0.471f, 1);
		colors[9] = new Color (0.187f, 0.187f, 0.187f, 1);
		colors[10] = new Color (1, 1, 1, 1);
		colors[11] = new Color (0.269f, 0.161f, 0.076f, 1);
	}
	public virtual void  OnGUI ()
	{
        // The background is chosen by GameControl.LanguageNum, so fundo needs an entry for each
        // language index.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fundo[GameControl.LanguageNum]);
        GUI.skin = style;
        int ButtonCont = 0;
        GUI.skin.button.normal.background = setas[1];
        GUI.skin.button.hover.background = setas[1];
        GUI.skin.button.active.background = setas[1];
        // Right Left
        if (GUI.Button(new Rect(Screen.width / 38.53f, Screen.height / 2.62f, Screen.width / 7.58f, Screen.height / 4.63f), new GUIContent("", "3")))
        {
            if (MSelect > 0)
            {
                MSelect -= 1;
                modelSelected = modelsToSelect[MSelect];
                ChangeRender(MSelect);
                colorSet = modelsColor[MSelect];
                MaterialSel = 1;
                HowManyColors();
            }
            else if (MSelect == 0)
            {
                MSelect = modelsToSelect.Length - 1;
                modelSelected = modelsToSelect[MSelect];
                ChangeRender(MSelect);
                colorSet = modelsColor[MSelect];
                MaterialSel = 1;
                HowManyColors();
            }
            audio.PlayOneShot(somClick);
        }

        GUI.skin.button.normal.background = setas[0];
        GUI.skin.button.hover.background = setas[0];
        GUI.skin.button.active.background = setas[0];
        // Make the second button
        if (GUI.Button(new Rect(Screen.width / 1.2f, Screen.height / 2.62f, Screen.width / 7.58f, Screen.height / 4.63f), new GUIContent("", "2")))
        {
            if (MSelect < modelsToSelect.Length - 1)
            {
                MSelect += 1;
                modelSelected = modelsToSelect[MSelect];
                ChangeRender(MSelect);
                colorSet = modelsColor[MSelect];
                MaterialSel = 1;
                HowManyColors();
            }
            else if (MSelect == modelsToSelect.Length - 1)
            {
                MSelect = 0;
                modelSelected = modelsToSelect[MSelect];
                ChangeRender(MSelect);
                colorSet = modelsColor[MSelect];
                MaterialSel = 1;
                HowManyColors();
            }

            audio.PlayOneShot(somClick);
        }
        // The preview camera renders only in the repaint pass, not for every layout or input event
        // that OnGUI receives.
        if (Event.current.type == EventType.Repaint) cameraObj.Render();

        //Main menu button
        GUI.skin.button.normal.background = Bts[ButtonCont];
        // Bts[0] and Bts[1] style the back button and Bts[2] and Bts[3] the play button. From
        // index 4 come per-language locked-state textures, each with its hover texture two entries
        // later.
        GUI.skin.button.hover.background = Bts[1 + ButtonCont];
        GUI.skin.button.active.background = Bts[ButtonCont];
        if (GUI.Button(new Rect(Screen.width / 70, Screen.height / 45, Screen.width / 6.49f, Screen.height / 5.35f), new GUIContent("", "2")))
        {
            audio.PlayOneShot(somHover);
            LoadingSC.loadLevel = "LevelSelect";
            Application.LoadLevel("LoadingSC");
        }

        //proximo botao
        if (PlayerPrefs.HasKey(InAppID[MSelect]) || PlayerPrefs.HasKey("br.com.quavabex.dareup.dareuppackage01"))
        {
            //play button
            GUI.skin.button.normal.background = Bts[2];
            GUI.skin.button.hover.background = Bts[3];
            GUI.skin.button.active.background = Bts[2];
            if (GUI.Button(new Rect(Screen.width / 1.2f, Screen.height / 1.27f, Screen.width / 6.49f, Screen.height / 5.35f), new GUIContent("", "2")))
            {
                
                audio.PlayOneShot(somHover);
                LoadingSC.loadLevel = "Game" + (GameControl.currentMap).ToString();
                Application.LoadLevel("LoadingSC");
            }
        }
        else
        {
            //continue 
            GUI.skin.button.normal.background = Bts[4+GameControl.LanguageNum];
            GUI.skin.button.hover.background = Bts[6 + GameControl.LanguageNum];
            GUI.skin.button.active.background = Bts[4+GameControl.LanguageNum];
            //locked
            GUI.DrawTexture(new Rect(Screen.width / 2.52f, Screen.height / 3.77f, Screen.width / 5.38f, Screen.height / 2.94f), locked);
            if (GUI.Button(new Rect(Screen.width / 1.2f, Screen.height / 1.27f, Screen.width / 6.49f, Screen.height / 5.35f), new GUIContent("", "2")))
            {
                audio.PlayOneShot(somHover);
                LoadingSC.loadLevel = "Characters";
                Application.LoadLevel("LoadingSC");
            }
        }

        // Clears the backgrounds set above, so the shared skin keeps no button texture after this
        // pass.
        GUI.skin.button.normal.background = null;
        GUI.skin.button.hover.background = null;
        GUI.skin.button.active.background = null;

        //same extra
        if (Event.current.type == EventType.Repaint && lastAction != GUI.tooltip)
        {
            if (GUI.tooltip != "")
                audio.PlayOneShot(somHover);
            lastAction = GUI.tooltip;
        }

    }
    public virtual void  Update ()
	{
			if(Input.GetMouseButtonDown(0))
		{
			Ray theRay=cameraObj.ScreenPointToRay(Input.mousePosition);
			RaycastHit theHit=new RaycastHit();
				
			if(Physics.Raycast(theRay,out theHit))
			{
				if(theHit.transform.tag == "ColorBt")
				{
					colorMenu.transform.position= new Vector3(-1.86f,4.86f,-1.8f);
					linha.transform.position= theHit.transform.position;
                    // Turns the sixth character of the name from an ASCII digit into a number; for
                    // example, '2' (50) minus 48 gives part 2.
                    MaterialSel = theHit.transform.name[5] - 48;
                    audio.PlayOneShot(somClick);
                }

                if (theHit.transform.tag == "ChooseColor")
                {
                    // Swatch names are integers used as the colors index. The menu and the marker
                    // line are then hidden by moving them to x -200.
                    ColorChange(int.Parse(theHit.transform.name));
                        colorMenu.transform.position= new Vector3(-200,colorMenu.transform.position.y,colorMenu.transform.position.z);
                        linha.transform.position = new Vector3(-200, linha.transform.position.y,linha.transform.position.z);
                        audio.PlayOneShot(somHover);
				}
				
				// Clicking untagged objects closes the menu in the same way.
				if(theHit.transform.tag == "Untagged")
				{
					colorMenu.transform.position= new Vector3(-200,colorMenu.transform.position.y,colorMenu.transform.position.z);
					linha.transform.position = new Vector3(-200, linha.transform.position.y,linha.transform.position.z);
			}
		}
			}

        // Fire3 or return loads the game scene directly, without going through LoadingSC.
        if (Input.GetButton ("Fire1") || Input.GetKeyDown ("escape"))
			Application.LoadLevel("MainMenu");
		
		if (Input.GetButton ("Fire3")||Input.GetKeyDown("return")) {
			Application.LoadLevel ("Game"+(GameControl.currentMap).ToString());
		}
		//Changing Model 1
		if(Input.GetAxis("Horizontal") < -0.2f && buffer < Time.time)
		{	
			if(MSelect > 0)
			{
                MSelect -= 1;
				modelSelected = modelsToSelect[MSelect];
                ChangeRender(MSelect);
				colorSet = modelsColor[MSelect];
				MaterialSel=1;
				HowManyColors();
			}
			audio.PlayOneShot(somHover);
			buffer = Time.time + 0.5f;
		}
		
		
		//Changing Model 2
		if(Input.GetAxis("Horizontal") > 0.2f && buffer < Time.time)
		{
			if(MSelect < ModelsNum)
			{
                MSelect += 1;
				modelSelected = modelsToSelect[MSelect];
                ChangeRender(MSelect);
				colorSet = modelsColor[MSelect];
				MaterialSel=1;
				HowManyColors();
			}
			audio.PlayOneShot(somHover);
			buffer = Time.time + 0.5f;
		}
		
	}
    /// <summary>
    /// Destroys the first object tagged Player and loads Resources model e+1, so e 0 loads
    /// SelectionModels/Model1. The clone is parented to this object's parent.
    /// </summary>
    public virtual void ChangeRender(int e)
    {
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        GameObject temp = Instantiate(Resources.Load("SelectionModels/Model" + (e + 1).ToString())) as GameObject;
        temp.transform.parent = transform.parent;
    }
    /// <summary>
    /// Shows as many part buttons as the current modelsColor entry (1, 2 or 3); any other value
    /// leaves the buttons unchanged.
    /// </summary>
    public virtual void HowManyColors()
    {
        
        if (modelsColor[MSelect] == 1)
        {
            buttonEnabled[0].SetActive(true);
            buttonEnabled[1].SetActive(false);
            buttonEnabled[2].SetActive(false);
        }
        else if (modelsColor[MSelect] == 2)
        {
            buttonEnabled[0].SetActive(true);
            buttonEnabled[1].SetActive(true);
            buttonEnabled[2].SetActive(false);
        }
        else if (modelsColor[MSelect] == 3)
        {
            buttonEnabled[0].SetActive(true);
            buttonEnabled[1].SetActive(true);
            buttonEnabled[2].SetActive(true);
        }
    }
    /// <summary>
    /// MaterialSel 1 tints blusa, blusaM, Para1 and color1; 2 tints faixas, faixasM, Para2 and
    /// color2; 3 tints visor and color3. Because these are shared material assets, every renderer
    /// using them changes color.
    /// </summary>
    public virtual void ColorChange(int i)
	{
		if(MaterialSel ==1)
		{
			blusa.color = colors[i];
			blusaM.color = colors[i];
			Para1.color = colors[i];
            color1.color = colors[i];
        }
		if(MaterialSel ==2)
		{	faixas.color = colors[i];
			faixasM.color = colors[i];
			Para2.color = colors[i];
            color2.color = colors[i];
		}
		if(MaterialSel ==3)
		{
			visor.color = colors[i];
                color3.color = colors[i];
        }	
	}
}
