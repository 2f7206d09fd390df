/*
 * A click starts a fade of AudioObj's volume over FadeDelay seconds, falling in a straight line
 * from its starting volume.
 */
using UnityEngine;

public class AudioFadeButton : MonoBehaviour {
	
	public GameObject AudioObj;
	public float FadeDelay = 1.5f;
	
	private float Timer;
	private bool tripped;
	
	private float InitVolume;
	
	// Use this for initialization
	void Start () {
		InitVolume = AudioObj.audio.volume;
	}
	
	// Update is called once per frame
	void Update () {
		if(tripped){
			if(Timer < FadeDelay) Timer+=Time.deltaTime;
			else Timer = FadeDelay;
			// With InitVolume 0.8 this gives 0.8 at the start, 0.3 halfway and -0.2 at the end,
			// since Timer is held at FadeDelay.
			AudioObj.audio.volume = Mathf.Abs(Timer/FadeDelay-1)-(1-InitVolume);
		}
	}
	
	void OnMouseDown(){
		tripped = true;
	}
}
