/*
 * A click trips the black fade card and plays CreditsSound. Update then fades the AudioTrack music
 * down from its starting volume and loads CreditsScene once LoadDelay seconds have passed.
 */
using UnityEngine;

public class CreditsLoad : MonoBehaviour {
	
	public string CreditsScene = "Credits";
	public float LoadDelay = 1.5f;
	public AudioClip CreditsSound;
	
	private float Timer = 0;
	
	private BlackFade blackCard;
	private GameObject MenuSounds;
	
	private bool Tripped = false;
	
	private GameObject Music;
	private float InitVolume;
	
	// Use this for initialization
	void Start () {
		blackCard = (BlackFade) GameObject.Find("BlackCard").GetComponent("BlackFade");
		
		Music = GameObject.Find("AudioTrack");
		InitVolume = Music.audio.volume;
		
		MenuSounds = GameObject.Find("MenuSounds");
	}
	
	// Update is called once per frame
	void Update () {
		if(Tripped){
			// Holding Timer at LoadDelay stops the volume formula at InitVolume - 1 instead of
			// letting it keep falling.
			if(Timer < LoadDelay) Timer+=Time.deltaTime;	
			else Timer = LoadDelay;
			
			if(Timer >= LoadDelay){
				Application.LoadLevel(CreditsScene);
			}
			// With InitVolume 1 and LoadDelay 1.5, the volume is 0.5 at 0.75 seconds.
			Music.audio.volume = Mathf.Abs(Timer/LoadDelay-1)-(1-InitVolume);
		}
	}
	
	void OnMouseDown(){
		Tripped = true;
		blackCard.Trip();
		MenuSounds.audio.clip = CreditsSound;
		MenuSounds.audio.Play();
	}
}
