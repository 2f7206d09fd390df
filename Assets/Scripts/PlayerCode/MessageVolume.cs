/*
 * When an object tagged Player enters this trigger, asks the PlayerHUD to show a dialogue box with
 * the configured speaker, text, picture, duration and colours. It also plays an optional voice
 * and, when AutoDestruct is set, destroys itself so it fires only once.
 */
using UnityEngine;

public class MessageVolume : MonoBehaviour
{
	public Texture2D Picture;
	PlayerHUD HUDobj;
	public AudioSource Voice;
	public string VoiceName = "Type whos talking here...";
	public string Message = "Type message here...";
	public float DisplayTime = 3.0f;
	public bool AutoDestruct = true;
	public bool Visible = true;
	public Color NameColor = new Color(0,0,0,255);
	public Color TextColor = new Color(0,0,0,255);
	// Use this for initialization
	void Start ()
	{
		// Visible only switches this object's renderer; the trigger still fires while it is
		// hidden.
		renderer.enabled = Visible;
		HUDobj = GameObject.Find("PlayerHUD").GetComponent("PlayerHUD") as PlayerHUD;
	}
	void OnTriggerEnter(Collider CollObj)
	{
		
		if(CollObj.gameObject.tag == "Player")
		{
			HUDobj.DialogueBoxAppear( VoiceName, Message, Picture, DisplayTime, NameColor, TextColor);
			if(Voice)
				Voice.Play();
			if(AutoDestruct)
				Destroy(this.gameObject);
		}
	}
}
