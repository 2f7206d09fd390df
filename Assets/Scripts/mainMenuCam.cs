using UnityEngine;
using System.IO;

public delegate void CoCoRoutine();
public delegate void CoCoRoutineV(Vector3 v);

/// <summary>
/// The menu camera. This object wanders after the mouse, and its parent pans to the section set by
/// ChangeState. toggleStart runs the start effect and then loads StartScene.
/// </summary>
public class mainMenuCam : MonoBehaviour {
	//Starting is used in update - to do animation
	private bool Starting;
	private float Timer;//For animation
	
	private Transform CamParent;
	private Quaternion DestState;//Destination Quaternion
	private Quaternion TurningState;//Current Quaternion
	
	private BloomAndLensFlares BloomScript;
	
	private Vector3 CardScaleDest;
	
	//Cursor Location vector - Only has values between -1,1
	private Vector2 CursorLocation;
	
	public Texture2D CursorImage;//Menu cursor.
	//Adjusted Menu Cursor Size
	public float CursorScale = 0.125f;
	public float MoveSpeed = 1.5f; //Pan movement speed
	public float WanderSpeed = 0.5f; //Wander movement speed
	//Scale at which mouse position has an effect on pan.
	public float WanderMultiplier = 1f;
	public float StartDelay = 2;
	public float CardScaleSpeed = 2;
	//Multiplier for if mouse doesn't reach the true end towards window edge all that well
	public float SlipageWindow = 0.25f;
	//This level will load after the start delay
	public string StartScene = "Intro";
	//For checking if there's a previous LevelSave, to erase
	public string CPFileName = "LevelSave.txo";
	public GameObject WhiteCard;
	
	public AudioClip StartingSound;
	private GameObject MenuSounds;
	private GameObject Music;
	private float InitVolume;
	
	// Use this for initialization
	void Start () {
		MenuSounds = GameObject.Find("MenuSounds");
		Music = GameObject.Find("AudioTrack");
		InitVolume = Music.audio.volume;
		
		if(CursorImage){
			Screen.showCursor = false;
		}
		//The actual quaternion used is in the camera
		CamParent = gameObject.transform.parent;
		
		// Components x and y are later set straight from the cursor, not as angles; z and w keep
		// these starting values.
		DestState = transform.localRotation;
		
		CardScaleDest = WhiteCard.transform.localScale;
		WhiteCard.transform.localScale = Vector3.zero;
	}
	
	void OnGUI(){
		if(CursorImage){
			Vector3 mousePos = Input.mousePosition;
			Rect cursorPos = new Rect(mousePos.x, Screen.height - mousePos.y, 
						CursorImage.width * CursorScale, CursorImage.height * CursorScale);
			GUI.Label(cursorPos, CursorImage);
		}
	}
	
	// Update is called once per frame
	void Update () {
		//Quaternion.slerp is used to make smooth transitions over time'
		transform.localRotation = Quaternion.Slerp(transform.localRotation, DestState, 
													Time.deltaTime * WanderSpeed);
		CamParent.localRotation = Quaternion.Slerp(CamParent.localRotation, TurningState, 
													Time.deltaTime * MoveSpeed);
		
		//Needs to be converted to [-1,1] from [0,1] this way
		CursorLocation.y = (camera.ScreenToViewportPoint(Input.mousePosition).y - 0.5f)*2;
		// A viewport x of 0.75 gives (0.75 - 0.5) * 2 = 0.5.
		CursorLocation.x = (camera.ScreenToViewportPoint(Input.mousePosition).x - 0.5f)*2;
		
		//This prevents the cursor from going too far off (mostly in corner cases)
		//Otherwise, the camera may POP to an unexpected Quaternion
		if(camera.ScreenToViewportPoint(Input.mousePosition).y > 0){
			if(camera.ScreenToViewportPoint(Input.mousePosition).y < 1){
				DestState.x = -CursorLocation.y * WanderMultiplier;
			}
		}
		
		// On either axis, while the mouse is outside the window the last target is kept.
		if(camera.ScreenToViewportPoint(Input.mousePosition).x > 0){
			if(camera.ScreenToViewportPoint(Input.mousePosition).x < 1){
				DestState.y = (CursorLocation.x) * WanderMultiplier;
			}
		}
		
		if(Starting){
			if(Timer == 0){
				MenuSounds.audio.clip = StartingSound;
				MenuSounds.audio.Play();
			}
			
			Timer += Time.deltaTime;
			// This adds the running total each frame, so the bloom grows faster the longer it
			// runs.
			BloomScript.bloomIntensity += Timer;
			WhiteCard.transform.localScale = Vector3.Lerp(WhiteCard.transform.localScale, CardScaleDest, Time.deltaTime * CardScaleSpeed);
			// Fades from InitVolume down to InitVolume - 1 over StartDelay. With InitVolume 0.8
			// and StartDelay 2: 0.8, then 0.3 after 1 s, then -0.2 at the end.
			Music.audio.volume = Mathf.Abs(Timer/StartDelay - 1) - (1-InitVolume);
			
			if(Timer >= StartDelay){ //After f time, I can call the start scene
				// New game: desktop deletes the save file, and the web player zeroes the saved
				// keys. Level 0 also makes SettingsReader use default settings on the web.
				if(!Application.isWebPlayer && File.Exists(Application.dataPath + "/" + CPFileName)){
					File.Delete(Application.dataPath + "/" + CPFileName);
					Debug.Log("Previous save deleted.");
				}
				else if(Application.isWebPlayer){
					PlayerPrefs.SetInt("Coins",0);
					PlayerPrefs.SetInt("Bow",0);
					PlayerPrefs.SetFloat("Time",0);
					PlayerPrefs.SetFloat("PlayerX", 0f);
					PlayerPrefs.SetFloat("PlayerY", 0f);
					PlayerPrefs.SetFloat("PlayerZ", 0f);
					PlayerPrefs.SetInt("Level",0);
					PlayerPrefs.Save();
				}
				
				Application.LoadLevel(StartScene);
			}
		}
	}
	public void ChangeState(Quaternion DS){
		TurningState = DS;//Set the pan destination to this value
	}
	public void toggleStart(){//Used to get out of/start animation
		if(Starting == true){
			Starting = false;
		}
		else{
			Starting = true;
			// It is only needed while Starting, so it is fetched here.
			BloomScript = gameObject.GetComponent(typeof(BloomAndLensFlares)) as BloomAndLensFlares;
		}
	}
}
