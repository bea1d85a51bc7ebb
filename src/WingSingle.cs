/*
 * Flies a wingsuit character through each physics step. It turns tilt, on-screen joystick, touch
 * swipes or keyboard input into body rotation, moves the body down and forward, and starts trick
 * animations whose points are added one second later. Three raycasts measure how close terrain is;
 * nearness adds a per-step score and builds a multiplier that is paid out from ptsArray. Opening
 * the parachute switches to slower canopy steering, and a slow, upright touchdown afterwards plays
 * the landing animation; once it passes PousoTiming, finishedP saves records, awards trophies and
 * shows the end menu. Water or any other collision replaces the body with the dead prefab and
 * destroys this object. The running score lives as a string in GameController.pIDTX, converted
 * through MyGame.read and MyGame.write on every step.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class WingSingle : MonoBehaviour {
    public UnityEngine.Animation wingsuitani; 
    public Transform CrashMenu; 
    [System.NonSerialized]
    public static bool locked = true; 
    public float speed = 0.6f; 
    public float ForwardSpeed = 40; 
    /// <summary>
    /// True while a trick animation runs. It blocks new tricks, steering animations and parachute
    /// deployment, and is cleared only when wingsuitani stops playing.
    /// </summary>
    public bool manobra = false; 
    public Transform dead;	
    private bool isDead = false;	        
    public bool isMultiplayer = false;
    /// <summary>
    /// Set once the parachute is deployed and never cleared in this class. It selects the canopy
    /// branch of FixedUpdate.
    /// </summary>
    private bool onParachute = false; 
    /// <summary>
    /// Becomes true when the animation stops playing while under canopy. From then on, proximity
    /// scoring stops, and it is required before a collision can count as a landing.
    /// </summary>
    private bool openingP = false;
    public Transform parachutePref;  
    public Transform parachuteScale;
    private SmoothFollow camDist; 
    /// <summary>
    /// Set by a successful touchdown. It stops later collisions from calling crash and gates the
    /// canopy speed decay.
    /// </summary>
    private bool pouso  = false;
    /// <summary>
    /// Start sets this false. It turns true once the landing animation passes PousoTiming, which
    /// zeroes velocity and makes Fire1, escape, Fire3 and return reload the level.
    /// </summary>
    private bool finished = true;	           
    /// <summary>
    /// Whole-second time after which the proximity multiplier is paid out. Each close pass moves it
    /// three seconds ahead.
    /// </summary>
    private int bufferTrick = 0;
    /// <summary>
    /// Number of close passes counted since the last payout, at most one per second because of
    /// waitSec.
    /// </summary>
    private int mutiplier = 0; 
    private int waitSec = 0;
    /// <summary>
    /// Bonus table read at index mutiplier-1; only counts from 1 to 39 earn a bonus.
    /// </summary>
    public int[] ptsArray;     
    public Transform Splash;
    /// <summary>
    /// Set on the first water entry so the splash and dead body spawn once and OnCollisionEnter no
    /// longer crashes.
    /// </summary>
    private bool tibum = false;
    private AudioSource Music;
    /// <summary>
    /// Makes sure ParaquedasJoint is re-run only once, after the chute idle animation passes 0.3
    /// seconds.
    /// </summary>
    private bool lockBody = false;
	
	private Texture2D pauseBt;
	private Texture2D parachuteBt;
    private bool textAppear = false;

	public AudioClip[] Musics;
	public AudioClip musicClip;
	public Transform PauseMenu;
	
	public Transform[] ParachutePivots; 
	/// <summary>
	/// Children 1 to 7 of parachuteScale, filled by ParaquedasJoint; the landing raycasts move them
	/// by these indices.
	/// </summary>
	private Transform[] ParachuteParts; 		
	
	private GameControl pointsCount;
	public Material colorMat;
	/// <summary>
	/// 0 means no trophy, 1 to 4 is the trophy level set by TrophyAppear; OnGUI uses it to pick a
	/// name from textoTT.
	/// </summary>
	private int showTrophy = 0; 
	/// <summary>
	/// Set by CalcValores only when fewer rings than the bronze threshold were cleared, and holds
	/// that threshold count.
	/// </summary>
	private int quantoFalta = 0;
	private bool isBest = false;
	
	/// <summary>
	/// Swipe code from FixedUpdate's touch check (1 to 5). The trick checks consume it and reset it
	/// to 0.
	/// </summary>
	private int tricksNum = 0; 
	/// <summary>
	/// Offset added to the accelerometer y before multiplying by 4, so a reading of -0.5 gives zero
	/// pitch input.
	/// </summary>
	private float AccelSetup = 0.5f;
	
	public GUISkin Style; 
	public AudioClip musicWIN;     

	public bool NewCharacter = false;     	
	public bool arcanjo = false;
	
	private EasyMobileJoystick moveTouchPad;
	private EasyMobileJoystick trickTouchPad;
	
	public Transform JoystickPrefab;
	public Transform JoypadPrefab;
	/// <summary>
	/// Recomputed on every Update from the touch position. It acts like holding space or Fire2.
	/// </summary>
	private bool ParachuteBtOn = false;
	private Rect buttonRectParachute;
	private Rect buttonRectPause;
	
	private Font fonte;
	public Rect theRect;
	public int fontSize;

    /// <summary>
    /// Resets the per-run flags and builds the optional on-screen joystick. It sizes the touch
    /// buttons from the screen, starts a random track and caches the parachute parts before the
    /// first FixedUpdate needs them.
    /// </summary>
    public void  Start (){
        textoTT = new string[] {"Troféu de Bronze", "Troféu de Prata", "Troféu de Ouro", "Troféu de Platina", "Bronze Trophy", "Silver Trophy", "Gold Trophy", "Platinum Trophy"};

		if(GameControl.JoystickOn == true){
			SetJoystick();
		}
		
        textAppear = false;
        fonte = (Font)Resources.Load("Fonte");
		
		// Square buttons with side width/8 near the top corners; on an 800-wide screen the
		// parachute button starts at x≈683.8 and is 100 pixels wide.
		buttonRectParachute = new Rect(Screen.width/1.17f, Screen.height/49, Screen.width/8, Screen.width/8);
		buttonRectPause = new Rect(Screen.width/63.9f, Screen.height/49, Screen.width/8, Screen.width/8);
		
        manobra = false;
        pouso = false;
        finished = false;
        camDist = (SmoothFollow) Camera.main.GetComponent("SmoothFollow"); 
        bufferTrick = (int)Time.time;
        mutiplier = 0; 		        
        showTrophy = 0;

     Music = GameObject.FindGameObjectWithTag("pointsControl").audio;
     quantoFalta = 0;
     isBest = false;

     Music.Stop();
     Music.volume = 1;
     // The integer Random.Range excludes its upper bound, so only Musics[0] or Musics[1] can be
     // picked.
     Music.clip = Musics[Random.Range(0,2)];
     Music.Play();
		
	 ParaquedasJoint();

        pointsCount = (GameControl)GameObject.FindGameObjectWithTag("pointsControl").GetComponent("GameControl");
		pauseBt = (Texture2D)Resources.Load("pause");
		parachuteBt = (Texture2D)Resources.Load("parachute");

		    AccelSetup = 0.5f;

     }

/// <summary>
/// Runs one physics step. It checks for swipe tricks, snaps the landed canopy to the ground, scores
/// terrain proximity and advances the landing. It then steers either in free fall or under the
/// parachute, and finally writes the score back.
/// </summary>
void FixedUpdate() {

        // A swipe only counts with the joystick off, no trick pending and none playing. Each check
        // overrides the one before, so a delta of (30,-25) first gives 1 and ends as 4, and code 5
        // needs two fingers both moving down more than 20.
        if(GameControl.JoystickOn == false){
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved && tricksNum == 0 && manobra == false)
				{
					Vector2 firstPressPos = Input.GetTouch (0).deltaPosition;
					Vector2 secondPressPos = new Vector2();
					if(Input.touchCount>1){
						secondPressPos = Input.GetTouch(1).deltaPosition;
						
					}
					if(firstPressPos.y < -20){ 
						tricksNum = 1;
					}
					if(firstPressPos.y > 20){
						tricksNum = 2;
					}
					if(firstPressPos.x < -20){
						tricksNum = 3;
					}
					if(firstPressPos.x > 20){
						tricksNum = 4;
					}
					if(firstPressPos.y < -20 && secondPressPos.y < -20){ 
						tricksNum = 5;
					}
			
				}
			}          
		}
	
	
     // Local copy of the stored score for this step. The proximity bonuses change it, and it is
     // written back at the end of FixedUpdate.
     int hsc = int.Parse(MyGame.read(GameController.pIDTX));

     RaycastHit hit;
     Vector3 distances = Vector3.zero;

// Once the landing animation is past one second, the chute animation stops. A downward ray from
// each of the three pivots drops that pivot's group of canopy parts onto the terrain below.
if(!NewCharacter && wingsuitani["Pouso"].time > 1){
	parachuteScale.animation.enabled = false;
	Vector3 partPos;
	  if(Physics.Raycast (ParachutePivots[0].position, -Vector3.up, out hit, 100, myLayerMask.value))
		if(hit.distance > 0 && hit.transform.tag == "terrain")
			 {							
			 		partPos = ParachuteParts[3].position;
			 		// Pivot height minus the hit distance is the ground height under the pivot, so
			 		// each part ends up 0.1 above the ground.
			 		partPos.y = ParachutePivots[0].position.y-hit.distance+0.1f;
			 		ParachuteParts[3].position = partPos;
			 		partPos = ParachuteParts[2].position;
			 		partPos.y = ParachutePivots[0].position.y-hit.distance+0.1f;
			 		ParachuteParts[2].position = partPos;
					partPos = ParachuteParts[4].position;
					partPos.y = ParachutePivots[0].position.y-hit.distance+0.1f;
					ParachuteParts[4].position = partPos;
			 }
						
	  if(Physics.Raycast (ParachutePivots[1].position, -Vector3.up, out hit, 100, myLayerMask.value))
		if(hit.distance > 0 && hit.transform.tag == "terrain")
			 {						
			 		partPos = ParachuteParts[5].position;
			 		partPos.y = ParachutePivots[1].position.y-hit.distance+0.1f;
			 		ParachuteParts[5].position = partPos;
					partPos = ParachuteParts[6].position;
					partPos.y = ParachutePivots[1].position.y-hit.distance+0.1f;
					ParachuteParts[6].position = partPos;
			 }
						
	  if(Physics.Raycast (ParachutePivots[2].position, -Vector3.up, out hit, 100, myLayerMask.value))
		if(hit.distance > 0 && hit.transform.tag == "terrain")
			 {							
			 		partPos = ParachuteParts[0].position;
			 		partPos.y = ParachutePivots[2].position.y-hit.distance+0.1f;
			 		ParachuteParts[0].position = partPos;
					partPos = ParachuteParts[1].position;
					partPos.y = ParachutePivots[2].position.y-hit.distance+0.1f;
					ParachuteParts[1].position = partPos;
			 }
}					

        // Left, right and down rays each store 100 minus the hit distance for terrain, so terrain
        // 30 away gives 70 and no hit leaves 0. The under-7 check uses any hit in the mask, and a
        // close hit raises mutiplier at most once per second while delaying the payout three
        // seconds.
        if(Physics.Raycast (transform.position, -transform.right, out hit, 100, myLayerMask.value)){
         if(hit.distance > 0 && hit.transform.tag == "terrain")distances.x = -(-100+hit.distance);
         else distances.x = 0;

            if(hit.distance < 7)
              if(waitSec < Time.time)
                if(!openingP){
				   mutiplier++;  
                   waitSec = (int)(Time.time+1);
                   bufferTrick = (int)(Time.time+3);
                }
		 
          }
        if(Physics.Raycast (transform.position, transform.right, out hit, 100, myLayerMask.value)){ 
         if(hit.distance > 0 && hit.transform.tag == "terrain")distances.y = -(-100+hit.distance);
         else distances.y = 0;
            if(hit.distance < 7)
              if(waitSec < Time.time)
                if(!openingP){
				   mutiplier++;  
                   waitSec = (int)(Time.time+1);
                   bufferTrick = (int)(Time.time+3);
                }
		}
        if(Physics.Raycast (transform.position, -transform.up, out hit, 100, myLayerMask.value)){
         if(hit.distance > 0 && hit.transform.tag == "terrain")distances.z = -(-100+hit.distance);
         else distances.z = 0;
         
            if(hit.distance < 7)
              if(waitSec < Time.time)
                if(!openingP){
		 		   mutiplier++; 
                   waitSec = (int)(Time.time+1);
                   bufferTrick = (int)(Time.time+3);
                }
          }


         // Example: only the down ray hits at 40, so 60/20 gives 3. The pitch uses the value
         // before the cap of 6, so very close terrain can still raise the sound higher.
         float closeness = distances.magnitude/20;

          float closenessPitch = closeness/2;
          float divePitch = Mathf.Abs(transform.forward.y *2);

          if(closeness > 6)closeness = 6;

           if(!openingP){

           audio.pitch = closenessPitch+1+divePitch;
           GameController.multi = mutiplier;
           // The cast truncates the sum, so each physics step adds the whole part of closeness to
           // the score.
           hsc = (int)(hsc+closeness);
           GameController.count = closeness;

           // After three seconds with no new close pass, the bonus for the current count is added.
           // The count then returns to zero, even when it is 40 or more and earns nothing.
           if(bufferTrick < Time.time){
           if(mutiplier >= 1 && mutiplier < 40)hsc = hsc+ptsArray[mutiplier-1];
              mutiplier = 0; 
              GameController.tricks = 0;
                  }
                 }


// finished guards the coroutine so the end sequence starts only once.
if(wingsuitani["Pouso"].time > PousoTiming && !finished){
finished = true;
StartCoroutine(finishedP());
}

// While the landing animation runs, the wind sound fades and drops in pitch by 0.01 per step, and
// the chute switches to its idle animation.
if(wingsuitani["Pouso"].time > 0.01f){   
if(audio.volume > 0)audio.volume -= 0.01f; 
if(audio.pitch > 0)audio.pitch -= 0.01f; 
if(!NewCharacter)parachuteScale.animation.CrossFade("idle"); 
}

if(!NewCharacter && parachuteScale.animation["idle"].time > 0.3f && !lockBody){
ParaquedasJoint();
lockBody = true;
}

 // After the finish the body is held still. Before that, it is moved down by speed directly each
 // step, on top of the forward velocity.
 if(finished == true){
 rigidbody.velocity = new Vector3(0,0,0);
     }else{
 Vector3 bodyPos = transform.position;
 bodyPos.y -= speed;
 transform.position = bodyPos;
 rigidbody.velocity = transform.forward * ForwardSpeed;
     }

       if(!onParachute){ 
         float horizontal;
         if(GameControl.mobile){
			if(moveTouchPad){
				horizontal = moveTouchPad.position.y;
			}else{
				// Without a joystick, mobile pitch comes from the device tilt; the keyboard or
				// gamepad uses the Vertical axis at half strength.
				horizontal  = (Input.acceleration.y+AccelSetup) * 4;
			}
			
		 }else{
			 horizontal  = Input.GetAxis("Vertical") / 2;
		 }

          // Pitch input is dropped when it would push further: upward beyond a forward.y of 0.2,
          // or downward below -0.8.
          if(transform.forward.y > 0.2f && horizontal >= 0)horizontal = 0;
          if(transform.forward.y < -0.8f && horizontal <= 0)horizontal = 0;

         Vector3 movement = Vector3.zero;
         
         if(GameControl.mobile){
			 
			if(moveTouchPad){
             	movement = new Vector3(horizontal, 0,-moveTouchPad.position.x);
			}else{
             	movement = new Vector3(horizontal, 0, -Input.acceleration.x);
			}
			 
         }else{
             movement = new Vector3(horizontal, 0, -(Input.GetAxis("Horizontal") / 2));
         }   
         
         transform.Rotate(movement);
         // The extra yaw and roll use the wing's vertical tilt with the opposite sign, pulling the
         // body back towards level wings each step.
         transform.Rotate(0, -transform.right.y, -transform.right.y);

// The trick checks run in a fixed order. The first match sets manobra, so later matches in the
// same step are skipped. The touchpad test reads moveTouchPad, which SetJoystick always creates
// together with trickTouchPad.
if(Input.GetAxis("Vertical") < -0.8f && Input.GetButton("Jump") || tricksNum == 5 || (trickTouchPad && moveTouchPad.position.y < -0.3f && trickTouchPad.position.y < -0.2f)) 
			{
		if(!manobra){
	   PlayerAni("backC");
	   // The trick's base points are multiplied by the truncated proximity value; AddPoints adds
	   // them a second later.
	   StartCoroutine(AddPoints(500,(int)closeness));	  
	   manobra = true;
	   tricksNum = 0;
			}
	   }

if(Input.GetAxis("Vertical") < -0.8f && Input.GetButton("Fire3") || tricksNum == 1 || (trickTouchPad && trickTouchPad.position.y < -0.2f)) 
			{
		if(!manobra){
	   PlayerAni("BackFlipP");
	   StartCoroutine(AddPoints(1000,(int)closeness));
	   manobra = true;
	   tricksNum = 0;
			}
	   }

if(Input.GetAxis("Vertical") > 0.8f && Input.GetButton("Fire3") || tricksNum == 2|| (trickTouchPad && trickTouchPad.position.y > 0.2f)) 
			{
		if(!manobra){
	   PlayerAni("FrontFlip");
	   StartCoroutine(AddPoints(1000,(int)closeness));
	   manobra = true;
	   tricksNum = 0;
			}
	   }

if(Input.GetAxis("Horizontal") < -0.8f && Input.GetButton("Fire3") || tricksNum == 3 || (trickTouchPad && trickTouchPad.position.x < -0.2f)) 
			{
		if(!manobra){
	   PlayerAni("RollLeft");
	   StartCoroutine(AddPoints(500,(int)closeness));
	   manobra = true;
	   tricksNum = 0;
			}
	   }

if(Input.GetAxis("Horizontal") > 0.8f && Input.GetButton("Fire3")|| tricksNum == 4 || (trickTouchPad && trickTouchPad.position.x > 0.2f)) 
			{
		if(!manobra){
	   PlayerAni("RollRight");
	   StartCoroutine(AddPoints(500,(int)closeness));
	   manobra = true;
	   tricksNum = 0;
			 }
	   }


      if(!wingsuitani.isPlaying)manobra = false;
		
         // Holding forward raises the descent step towards 1 and plays the dive pose. Letting go
         // resets speed to 0.6 and ForwardSpeed to 60.
         if(Input.GetAxis("Vertical") > 0)
             {
                 if(speed < 1)speed += 0.01f;
                 if(ForwardSpeed < 4)ForwardSpeed += 0.1f; 
                 if(!manobra)PlayerAni("Down");
             }else{
                 speed = 0.6f;
                 ForwardSpeed = 60;
                 if(!manobra)PlayerAni("idle");
                 }


         // Roll input above 0.2 in either direction overrides the idle or dive pose with a turning
         // pose, unless a trick is playing.
         if(movement.z > 0.2f && !manobra)PlayerAni("left");          
         if(movement.z < -0.2f && !manobra)PlayerAni("right");

			// Deployment needs no trick playing. Once open, the trick pad is disabled so swipes no
			// longer start tricks.
			if (Input.GetKey("space") || Input.GetButton("Fire2") || ParachuteBtOn)
				if(!manobra && !onParachute)
						{
					onParachute = true; 
					PlayerAni("parachute");
					if(trickTouchPad)trickTouchPad.enabled = false;
						}

        }else{
audio.pitch =0.7f+divePitch;
// After the parachute animation passes 0.7 seconds, the canopy shows and grows by 0.1 per axis
// each step until its x scale reaches at least 1.
if(!NewCharacter && wingsuitani["parachute"].time > 0.7f ){
parachutePref.renderer.enabled = true;
if(parachuteScale.transform.localScale.x < 1)
	{
			 Vector3 chuteScale = parachuteScale.transform.localScale;
			 chuteScale.x += 0.1f;
			 chuteScale.y += 0.1f;
			 chuteScale.z += 0.1f;
			 parachuteScale.transform.localScale = chuteScale;
	}
}
if(arcanjo && wingsuitani["parachute"].time > 0.7f ){
	parachutePref.renderer.enabled = true;
	if(parachuteScale.transform.localScale.x < 1)
		{
				 Vector3 chuteScale = parachuteScale.transform.localScale;
				 chuteScale.x += 0.1f;
				 chuteScale.y += 0.1f;
				 chuteScale.z += 0.1f;
				 parachuteScale.transform.localScale = chuteScale;
		}
}
           // Under canopy, any pending proximity count is paid out at once, without the
           // three-second wait.
           if(mutiplier >= 1 && mutiplier < 40){
              hsc = hsc+ptsArray[mutiplier-1];
              mutiplier = 0;
                  }

           // The camera slowly pulls back to distance 5 and height 4, in steps of 0.01.
           if(camDist.distance < 5)camDist.distance += 0.01f; 
           if(camDist.height < 4)camDist.height += 0.01f; 

           if(!wingsuitani.isPlaying)openingP = true;
           
           // Under canopy, ForwardSpeed drops by 0.1 per step towards 10 until touchdown.
           if(openingP && !pouso){
              if(ForwardSpeed > 10)ForwardSpeed -= 0.1f;


         float horizontal2;
		 
		 if(GameControl.mobile){
			 
			if(moveTouchPad){
				horizontal2 = moveTouchPad.position.y;
			}else{
				 horizontal2  = (Input.acceleration.y+AccelSetup) * 4;
			}
			
		 }else{
			horizontal2  = Input.GetAxis("Vertical") / 2;
		 }
		 

          // Holding brake lowers the descent step by 0.001, down to 0.1. Otherwise it moves by
          // 0.01 towards 0.2, so from 0.6 it takes about 40 steps. A landing needs speed under
          // 0.21.
          if (Input.GetKey("space") || Input.GetButton("Fire2") || ParachuteBtOn){
              if(speed > 0.1f)speed -= 0.001f;
              PlayerAni("parachuteBoth");
          }else if(speed > 0.2f)speed -= 0.01f;
          else if(speed < 0.2f)speed += 0.01f;              
          

          // Pitch limits under canopy are tighter than in free fall: 0.15 upward and -0.4
          // downward.
          if(transform.forward.y > 0.15f && horizontal2 >= 0)horizontal2 = 0;
          if(transform.forward.y < -0.4f && horizontal2 <= 0)horizontal2 = 0;

         Vector3 movement2 = Vector3.zero;
		 
		 if(GameControl.mobile){
			 
			if(moveTouchPad){
				movement2 = new Vector3(horizontal2, 0,-moveTouchPad.position.x); 
			}else{
				movement2 = new Vector3(horizontal2, 0,-Input.acceleration.x);
			}
			
		 }else{
			 movement2 = new Vector3(horizontal2, 0,-(Input.GetAxis("Horizontal") / 2)); 
		 }
         transform.Rotate(movement2);
          transform.Rotate(0, -transform.right.y, -transform.right.y);

         // The neutral canopy pose plays only with no roll input and no brake held.
         if(movement2.z == 0 && !Input.GetKey("space") && !Input.GetButton("Fire2") && !ParachuteBtOn)PlayerAni("parachuteIdle"); 
          
          if(movement2.z > 0.2f)PlayerAni("parachuteLeft");          
          if(movement2.z < -0.2f)PlayerAni("parachuteRight");
           }
          
        }

           GameController.pIDTX = MyGame.write(hsc.ToString());
           hsc = 0;
}        

     /// <summary>
     /// Entering water spawns a splash and a dead body, launched at 30 with the chute open or 100
     /// without. It clears the tree set, lowers the music and destroys this object.
     /// </summary>
     void OnTriggerEnter (Collider other) {
              if(other.tag == "water" && tibum == false){

        GameObject deleta = GameObject.FindGameObjectWithTag("setOfTrees");
        if(deleta)Destroy(deleta);

             Instantiate(Splash, transform.position, Quaternion.identity);
             Transform obj = Instantiate(dead, transform.position, transform.rotation) as Transform;
			if(openingP)obj.rigidbody.velocity = obj.transform.forward * 30;
			else obj.rigidbody.velocity = obj.transform.forward * 100;
              tibum = true;
		Music.volume = 0.18f;
             Destroy(gameObject);
               }
     }
     void OnCollisionEnter (Collision other) {
     // A landing needs an open chute, a descent step under 0.21 and a nearly upright body (up.y
     // above 0.96). Rotation is frozen and the early return skips the crash check.
     if(openingP && speed < 0.21f) if(transform.up.y > 0.96f && pouso == false){
          pouso = true;
          rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
          PlayerAni("Pouso");
           ForwardSpeed = 1.5f;
           return;
            }
              if(isDead == false && tibum == false && pouso == false)crash();
     }
     /// <summary>
     /// Zeroes the stored score and multiplier, removes the joystick and tree set, and swaps this
     /// object for a dead body tagged Player thrown forward at 100.
     /// </summary>
     void crash (){
GameController.pIDTX = "0";
GameController.multi = 0;
		camDist.distance = 4; 
	DestroyTouches();	
        GameObject deleta = GameObject.FindGameObjectWithTag("setOfTrees");

        if(deleta)Destroy(deleta);

     Transform obj = Instantiate(dead, transform.position, transform.rotation) as Transform;
                obj.rigidbody.velocity = obj.transform.forward * 100;
                obj.tag = "Player";
		Music.volume = 0.18f;

                Destroy(gameObject);
                isDead = true;
     }

     /// <summary>
     /// Same as crash, but the dead body leaves at 30 instead of 100.
     /// </summary>
     void crashSuave () {

GameController.pIDTX = "0";
GameController.multi = 0;
		camDist.distance = 4;
		DestroyTouches();
		
        GameObject deleta = GameObject.FindGameObjectWithTag("setOfTrees");

        if(deleta)Destroy(deleta);

     Transform obj = Instantiate(dead, transform.position, transform.rotation) as Transform;
       obj.rigidbody.velocity = obj.transform.forward * 30;
       obj.tag = "Player";
		Music.volume = 0.18f;

         Destroy(gameObject);
         isDead = true;

     }

     /// <summary>
     /// Plays clips on the first child's Animation, so the visible model must be child 0.
     /// </summary>
     void PlayerAni(string ani) { 
        Transform exibir = gameObject.transform.GetChild(0);
        exibir.animation.CrossFade(ani); 
     }

     /// <summary>
     /// A zero multiplier becomes 1, so a trick is worth at least its base. After one second the
     /// stored score is read, raised by a*b (1000 at closeness 3 gives 3000) and written back. If
     /// this object is destroyed first, the coroutine stops and the points are not added.
     /// </summary>
     IEnumerator AddPoints(int a, int b){
         if(b == 0)b =1;

         yield return new WaitForSeconds(1);
         int points = int.Parse(MyGame.read(GameController.pIDTX));
points = points+(a*b); 		 
	     GameController.pIDTX = MyGame.write(points.ToString());		 
     }

     /// <summary>
     /// Child 0 is skipped, so parachuteScale needs at least eight children. New characters leave
     /// the array unset.
     /// </summary>
     void ParaquedasJoint(){
	   if(!NewCharacter){
      ParachuteParts = new Transform[7];
      ParachuteParts[0] = parachuteScale.GetChild(1);
      ParachuteParts[1] = parachuteScale.GetChild(2);  
      ParachuteParts[2] = parachuteScale.GetChild(3);  
      ParachuteParts[3] = parachuteScale.GetChild(4);  
      ParachuteParts[4] = parachuteScale.GetChild(5);  
      ParachuteParts[5] = parachuteScale.GetChild(6);      
      ParachuteParts[6] = parachuteScale.GetChild(7);   	   		    	   	      		   
	   }
     }

     /// <summary>
     /// Fire1 or escape pauses in flight, or restarts after the finish, unless a ScreenMenu object
     /// already exists.
     /// </summary>
     void Update () {       

      if(Input.GetButtonDown("Fire1") || Input.GetKeyDown("escape")){
        if(!GameObject.FindGameObjectWithTag("ScreenMenu")){
         if(!finished){
             Instantiate(PauseMenu);
         }else{
			 pointsCount.restarted = true;
           Application.LoadLevel("Game");
         }
        }
     }

     if(Input.GetButtonDown("Fire3") || Input.GetKeyDown("return")){
     if(finished)Application.LoadLevel("Game");
     }
		
		// Only the latest touch is tested, and only while stationary. Its y is flipped to GUI
		// space: on a 480-high screen a touch at y=470 becomes 10, inside a button starting at
		// about 9.8. The early return keeps the flag set.
		if(Input.touchCount > 0)
			if(Input.GetTouch((Input.touchCount-1)).phase == TouchPhase.Stationary)
			if(buttonRectParachute.Contains(new Vector2(Input.GetTouch((Input.touchCount-1)).position.x, - (Input.GetTouch((Input.touchCount-1)).position.y - Screen.height))))
			{
					ParachuteBtOn = true;
					return;
			}
				ParachuteBtOn = false;			

     }

     /// <summary>
     /// Removes the HUD after 0.2 seconds and stores results by GameType. In type 0 a strictly
     /// higher score replaces the best, a higher ring count is kept, and trophies are worked out.
     /// In type 1 an equal score also counts as a record and plays the win clip; either way the end
     /// menu appears a second later.
     /// </summary>
     IEnumerator finishedP(){
      GameObject removeObject = GameObject.FindGameObjectWithTag("ScreenHUD");
         yield return new WaitForSeconds(0.2f);

      Destroy(removeObject);		  

           if(pointsCount.GameType == 0){
              int score = int.Parse(MyGame.read(GameController.pIDTX));
              int best = int.Parse(MyGame.read(pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].idcode));
			  
			  if(GameController.rings > pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].ringPaths[CameraControl.PathSelected].ringCleared)
				pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].ringPaths[CameraControl.PathSelected].ringCleared = GameController.rings;

              if(score > best){
              pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].idcode = GameController.pIDTX;
              pointsCount.JPNames[CameraControl.next] = MyGame.write(GameControl.userName);
              }
              pointsCount.SaveDATA();  

              yield return new WaitForSeconds(1);
              
              CalcValores();

              Instantiate(CrashMenu);
              textAppear = true;
           }
           if(pointsCount.GameType == 1){     
		   GameControl.finishedGame = true;
              int best = int.Parse(MyGame.read(pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].idcode));
              int score = int.Parse(MyGame.read(GameController.pIDTX));
              if(score >= best){

              pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].idcode = GameController.pIDTX;
              pointsCount.JPNames[CameraControl.next] = MyGame.write(GameControl.userName);
              
              isBest = true;
              GameControl.newRecord = true;
              
              if(isBest){
                 Music.Stop();
				 Music.PlayOneShot(musicWIN);
              }
              }
              pointsCount.SaveDATA();

                  yield return new WaitForSeconds(1);
                  Instantiate(CrashMenu);
                  textAppear = true;
           }
     }

     /// <summary>
     /// Tints the trophy material for levels 1 to 4 with alpha 0. After half a second it shows the
     /// object tagged Trophy, plays the win clip and sets showTrophy so OnGUI prints its name.
     /// </summary>
     IEnumerator TrophyAppear(int b){
	       if(b == 1)colorMat.color = new Color(0.366f, 0.194f, 0.12f, 0);
	       if(b == 2)colorMat.color = new Color(0.403f, 0.403f, 0.403f, 0);
	       if(b == 3)colorMat.color = new Color(1, 0.733f, 0, 0);
	       if(b == 4)colorMat.color = new Color(0.866f, 0.864f, 0.859f, 0);
	   
        GameObject appear = GameObject.FindGameObjectWithTag("Trophy");
        Renderer mesh = (Renderer)appear.GetComponent("Renderer");

         yield return new WaitForSeconds(0.5f);
		 
         mesh.enabled = true;
         Music.Stop();
         Music.PlayOneShot(musicWIN);
         showTrophy = b;
     }


		
     /// <summary>
     /// Clears the button backgrounds. In flight it draws a half-transparent pause button and
     /// parachute image; the parachute press itself is detected in Update. After the finish it
     /// draws result labels per GameType.
     /// </summary>
     void OnGUI () {

GUI.skin.button.normal.background = null;
GUI.skin.button.hover.background = null;
GUI.skin.button.active.background = null;


        Color tempColor = GUI.color;
        tempColor.a = 0.5f;
        GUI.color = tempColor;
        
        if(Time.timeScale == 1 && !finished)
        {
        if(GUI.Button(new Rect(Screen.width/63.9f, Screen.height/49, Screen.width/8, Screen.width/8), pauseBt))
        if(!finished){
             Instantiate(PauseMenu);
         }
		GUI.DrawTexture(buttonRectParachute, parachuteBt);
         }
         
		tempColor = GUI.color;
		tempColor.a = 1;
		GUI.color = tempColor;        
         
         if(finished){
			 GUI.skin.font = fonte;
           if(pointsCount.GameType == 0){
            GUI.skin.label.fontSize = (int)(Screen.width/15.57f);
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            // Shows rings cleared against the selected path's total once the end menu has
            // appeared.
            if(textAppear)GUI.Label(new Rect (Screen.width/2.58f,Screen.height/1.25f,Screen.width/1.78f,Screen.height/6.01f), GameController.rings + "/" + pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].ringPaths[CameraControl.PathSelected].totalRings); 
            GUI.skin.label.fontSize = (int)(Screen.width/24.05f);
            // Names are four Portuguese then four English. Silver with LanguageNum 1 gives index
            // 2-1+4 = 5, "Silver Trophy".
            if(showTrophy > 0)GUI.Label(new Rect (Screen.width/2.58f,Screen.height/9.39f,Screen.width/1.78f,Screen.height/6.01f), textoTT[showTrophy-1+GameControl.LanguageNum*4]);
            GUI.skin.label.fontSize = (int)(Screen.width/21.5f);
            if(quantoFalta > 0)
              if(GameControl.LanguageNum == 0){
              GUI.skin.label.alignment = TextAnchor.UpperRight;
              GUI.skin.label.fontSize = Screen.width/26;
              GUI.Label(new Rect (Screen.width/2.63f,Screen.height/3.55f,Screen.width/1.78f,Screen.height/1.94f),"Você precisa de " + quantoFalta + " anéis\n para receber \n o troféu de bronze!");
              }else{
              GUI.skin.label.alignment = TextAnchor.UpperRight;
              GUI.skin.label.fontSize = Screen.width/26;
              GUI.Label(new Rect (Screen.width/2.63f,Screen.height/3.55f,Screen.width/1.78f,Screen.height/1.94f),"You need at least " + quantoFalta + " rings\n to receive \n the bronze trophy!");
              }
           }
           // Without a record, it shows this score and the stored best; with one, only the new
           // best in a larger label.
           if(pointsCount.GameType == 1){
             if(!isBest){
             if(textAppear){
             GUI.skin.label.fontSize = Screen.width/10;
             GUI.skin.label.alignment = TextAnchor.UpperRight;
             GUI.Label(new Rect (Screen.width/5.66f,Screen.height/4.6f,Screen.width/1.3f,Screen.height/1.41f), MyGame.read(GameController.pIDTX));
             GUI.skin.label.fontSize = Screen.width/16;
             GUI.Label(new Rect (Screen.width/3.17f,Screen.height/1.37f,Screen.width/1.64f,Screen.height/1.26f), MyGame.read(pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].idcode));
             }
             }else{
             GUI.skin.label.fontSize = Screen.width/10;
             GUI.skin.label.alignment = TextAnchor.UpperRight;
             if(textAppear)GUI.Label(new Rect (Screen.width/3.9f,Screen.height/3.69f,Screen.width/1.44f,Screen.height/3.94f), MyGame.read(pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].idcode));
             }
           }
         }
     }
     

	 
	 /// <summary>
	 /// Thresholds are truncated percentages of the path's ring total. For 20 rings, bronze starts
	 /// at 13, silver at 15, gold at 18 and platinum needs all 20. With 12 cleared, quantoFalta
	 /// shows 13.
	 /// </summary>
	 void CalcValores(){
	 int total =  pointsCount.theMap[GameControl.currentMap].JumpPoints[CameraControl.next].ringPaths[CameraControl.PathSelected].totalRings;
	 int cleared = GameController.rings;
	 int lower;
	 int upper;

	 lower = (int)(total * 0.65f);

	 if(cleared < lower)quantoFalta = lower; 

	 lower = (int)(total * 0.65f);
	 upper = (int)(total * 0.75f);
	if(cleared >= lower && cleared < upper){
	StartCoroutine(TrophyAppear(1));
	GameControl.finishedTrothy = true;
	}

	 lower = (int)(total * 0.75f);
	 upper = (int)(total * 0.9f);
	if(cleared >= lower && cleared < upper){
	StartCoroutine(TrophyAppear(2));
	GameControl.finishedTrothy = true;
	}

	 lower = (int)(total * 0.9f);
	if(cleared >= lower && cleared < total){
	StartCoroutine(TrophyAppear(3));
	GameControl.finishedTrothy = true;
	}

	if(cleared == total){
	StartCoroutine(TrophyAppear(4));
	GameControl.finishedTrothy = true;
	}

	 }
	 
	 /// <summary>
	 /// The joystick prefab's child 0 drives movement and child 1 triggers tricks.
	 /// </summary>
	 void SetJoystick(){
		 Transform sisjoy = (Transform)Instantiate(JoystickPrefab);
		 moveTouchPad = (EasyMobileJoystick)sisjoy.transform.GetChild(0).GetComponent("EasyMobileJoystick");   
		 trickTouchPad = (EasyMobileJoystick)sisjoy.transform.GetChild(1).GetComponent("EasyMobileJoystick");          
	 }
	 
	 /// <summary>
	 /// The object tagged Joystick is destroyed only if SetJoystick created the pads.
	 /// </summary>
	 void DestroyTouches(){
		
		if(moveTouchPad){
		Destroy(GameObject.FindGameObjectWithTag("Joystick"));
		}
		 
	 }

/// <summary>
/// Filled in Start; indexed as showTrophy-1 plus LanguageNum times 4.
/// </summary>
private string[] textoTT;
/// <summary>
/// Landing animation time after which finishedP starts the end sequence.
/// </summary>
public float PousoTiming;
/// <summary>
/// Two's complement of -1025 sets every bit except bit 10, so the raycasts ignore layer 10 only.
/// </summary>
private LayerMask myLayerMask = -1025;
 }
