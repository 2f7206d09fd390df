using UnityEngine;

public class AmbientNoise1 : MonoBehaviour {
	
	public GameObject AmbientScore1;
	private bool startMusic = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Plays the score once, on the first Update, and never again.
		if(startMusic)
		{
			AmbientScore1.audio.Play();	
			startMusic = false;
		}
	}
}
