/*
 * Releasing the mouse trips the optional BlackFade on Fader and starts a timer. After LoadDelay
 * seconds the scene loads by number or by name, depending on UseNumber, while the optional Sound
 * object fades out.
 */
using UnityEngine;

public class MouseDownLoadScene : MonoBehaviour {
	
	public string SceneName;
	public bool UseNumber;
	public int SceneNumber;
	
	public float LoadDelay = 1.5f;
	
	public GameObject Sound;
	
	public GameObject Fader;
	
	private bool tripped;
	
	private float Timer = 0;
	
	private float InitVolume;
	
	private BlackFade blackFade;
	
	// Use this for initialization
	void Start () {
		if(Sound){
			InitVolume = Sound.audio.volume;
		}
		// blackFade is only found when Fader is set, so OnMouseUp checks Fader before tripping it.
		if(Fader){
			blackFade = (BlackFade) Fader.GetComponent("BlackFade");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(tripped){
			if(Timer < LoadDelay) Timer+=Time.deltaTime;	
			else Timer = LoadDelay;
			
			if(Timer >= LoadDelay){
				if(UseNumber){
					Application.LoadLevel(SceneNumber);
				}
				else{
					Application.LoadLevel(SceneName);
				}
			}
			if(Sound){
				// The fade is linear, so with InitVolume 1 and LoadDelay 1.5 the volume is 0.5 at
				// 0.75 seconds.
				Sound.audio.volume = Mathf.Abs(Timer/LoadDelay-1)-(1-InitVolume);
			}
		}
	}
	
	void OnMouseUp(){
		tripped = true;
			
		if(Fader){							//If black  card present
			blackFade.Trip();					//Trip black card
		}
			
	}
}
