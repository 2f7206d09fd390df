using UnityEngine;

/// <summary>
/// Plays the Resources movie named MovieName. It loads NextScene when the movie stops, when
/// AnimTime runs out, or LoadDelay after Space is pressed.
/// </summary>
public class movie_playing : MonoBehaviour {
	public string NextScene = "scene2";//Scene to load after.
	public string MovieName = "intro";//File name of the movie
	private BlackFade blackFade; //Fading object
	private MovieTexture movTex;//The texture to display
	private float Timer;//Time since the skip fade started
	private float AltTimer;//Always increments, used to give a universal cap
	private bool tripped; //Used to prevent multiple blackscreen fade instances
	
	private float AnimTime;
	
	public float LoadDelay = 1.5f;//Additional time delay after Movie should end
	public bool SpaceToSkip = true;
	public bool AutoLoadNextScene = true;
	//Audio clip - has saved music
	public AudioClip audioTrack;
	
	//If this is true, the next scene loads when the audio ends
	public bool AutoLoadOnAudioOut;
	
	private float InitVolume; //The initial volume of the audio to play
	
	// Use this for initialization
	void Start () {
		blackFade = GameObject.Find("BlackCard").GetComponent(typeof(BlackFade)) as BlackFade;
		movTex = Resources.Load(MovieName) as MovieTexture;
		renderer.sharedMaterial.mainTexture = movTex;
		
		movTex.Play();
		
		if(audioTrack){
			gameObject.audio.clip = audioTrack;
			gameObject.audio.Play();
			InitVolume = gameObject.audio.volume;
		}
		
		Screen.lockCursor = false; //Unlock the mouse cursor
		
		if(AutoLoadOnAudioOut){
			// This needs audioTrack set. It ends LoadDelay before the clip does: a 10 s track with
			// a 1.5 s delay gives 8.5.
			AnimTime = audioTrack.length; //Varies on audio track if variable
			AnimTime -= LoadDelay;
		}
		else{
			AnimTime = movTex.duration; //Varies if movie varies
			AnimTime -= LoadDelay;
		}
	}
	
	// Update is called once per frame
	void Update () {
		AltTimer += Time.deltaTime;
		
		if(Input.GetKeyDown(KeyCode.Space) && SpaceToSkip){
			tripped = true;
			blackFade.Trip();
		}
		
		if(AutoLoadNextScene && (!movTex.isPlaying || AltTimer > AnimTime)){//After movie plays
			Application.LoadLevel(NextScene);
		}
		
		//This is to do the audio fade out
		if(tripped){
			if(Timer == 0){blackFade.Trip();}
			Timer += Time.deltaTime;
			
			// The same fade as the main menu: InitVolume at the press, down to InitVolume - 1
			// after LoadDelay. InitVolume is 0 when there is no audioTrack.
			gameObject.audio.volume = Mathf.Abs(Timer/LoadDelay - 1) - (1-InitVolume);
			
			if(Timer > LoadDelay){//Load the next scene after post movie pause
				Application.LoadLevel(NextScene);
			}
		}
	}
}
