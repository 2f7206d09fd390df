using UnityEngine;

using System.Xml;
using System.IO;
using System.Globalization;

/// <summary>
/// Menu button that shows the saved time and coins. When clicked, it fades the music and loads the
/// saved scene after LoadDelay seconds.
/// </summary>
public class LoadGameBtn : MonoBehaviour {
	
	public float LoadDelay = 1.5f;
	public string CPFileName = "LevelSave.txo";
	public TextMesh LoadFailDisplay;
	public TextMesh LoadSuccess;
	public TextMesh TimeDisplay;
	public TextMesh CoinsDisplay;
	
	public AudioClip LoadSound;
	private GameObject MenuSounds;
	
	private float Timer = 0;
	
	private BlackFade blackCard;
	
	private GameObject Music;
	private float InitVolume;
	
	private int SceneNumber = 1;
	private bool tripped;
	
	// Use this for initialization
	void Start () {
		Music = GameObject.Find("AudioTrack");
		
		InitVolume = Music.audio.volume;
		
		blackCard = (BlackFade) GameObject.Find("BlackCard").GetComponent("BlackFade");
		MenuSounds = GameObject.Find("MenuSounds");
		LoadFailDisplay.renderer.enabled = false;
		
		
		// Web player builds read PlayerPrefs instead of a file. A missing or zero Level counts as
		// no save.
		if(Application.isWebPlayer && PlayerPrefs.GetInt("Level") > 0){
			SceneNumber = PlayerPrefs.GetInt("Level");
			CoinsDisplay.text = PlayerPrefs.GetInt("Coins").ToString();
			
			ConvertToTime(PlayerPrefs.GetFloat("Time"));
		}
		
		else if(Application.isWebPlayer || !File.Exists(Application.dataPath+"/"+CPFileName)){	//If there is no save
			// This branch runs for a web player with no saved Level, or when no save file exists.
			// It hides the button and its displays and shows the failure text.
			Debug.Log("Save file not found...");												//Log line
			TimeDisplay.renderer.enabled 		= false;
			CoinsDisplay.renderer.enabled		= false;
			LoadSuccess.renderer.enabled		= false;
			
			foreach(Transform child in transform){							//Set button children off
				child.renderer.enabled = false;
			}														
			
			foreach(Transform child in TimeDisplay.transform){				//Set time children off
				child.renderer.enabled = false;
			}
			
			foreach(Transform child in CoinsDisplay.transform){
				child.renderer.enabled = false;
			}
			
			
			renderer.enabled = false;										//Set parent renderer off
			// With the collider off, OnMouseUp cannot fire, so no load can start.
			collider.enabled = false;										//Set parent collider off
			LoadFailDisplay.renderer.enabled = true;						//Set fail state on
		}
		else{
			StreamReader readStream = new StreamReader(Application.dataPath+"/"+CPFileName);		//Sets up a streamReader to read XML - specified earlier
			XmlTextReader reader = new XmlTextReader(readStream);															//Utilize reader in XML format
			// A null resolver stops the reader from fetching external DTDs or entities.
			reader.XmlResolver = null;
			
			
			//Variable Initalizing
			string CurrNode = string.Empty;														//Keeps track of current node in parse
			string[] data = new string[0];														//Holds decoded data from 
		
			while(reader.Read()){																	//Scans throught XML(C#), TXT formatted file and reads next node
				switch(reader.NodeType)
				{
					// Only the most recently opened element name is kept, and text nodes are
					// matched against it.
					case XmlNodeType.Element:														//Checks what nodetype is specified in the file
						CurrNode = reader.Name;													//Passes the name of the node can be accsessed
						break;
						
					case XmlNodeType.Text:														//Checks what nodetype is specified in the file
						
						//Set Scene Number
						if(CurrNode == "SceneNumber"){											//Checks the current node name
							// SceneNumber stays at 1 if the file has no SceneNumber element.
							SceneNumber = int.Parse(reader.Value);								//Sets scene number int
						}
						//Set time played
						if(CurrNode == "TimePlayed"){
							// TimePlayed is in seconds and is parsed with invariant culture.
							ConvertToTime(float.Parse(reader.Value, CultureInfo.InvariantCulture));
						}
						
						if(CurrNode == "Player"){	//A LOT of extra information
							data = reader.Value.Split(',');
							
							// The eighth comma-separated field of the Player text is shown as the
							// coin count.
							CoinsDisplay.text = data[7].ToString();
						}
						
						break;
				}
			}
			// CurrNode is still empty only if the file contained no element at all.
			if(CurrNode == string.Empty)														//If currentnode displays empty-handed, display debug lines
				Debug.Log("File exists... Scene number not found.");
			reader.Close();																		//Close up shop!
		}
	}
	
	void Update () {
		if(tripped){
			if(Timer < LoadDelay) Timer+=Time.deltaTime;	
			else Timer = LoadDelay;
			
			if(Timer >= LoadDelay){
				Application.LoadLevel(SceneNumber);
			}
			// Volume ramps from InitVolume at Timer 0 down to InitVolume - 1 at LoadDelay. For
			// example, with InitVolume 0.8 at the halfway point: |0.5 - 1| - 0.2 = 0.3. Timer is
			// clamped above, so the ratio never passes 1.
			Music.audio.volume = Mathf.Abs(Timer/LoadDelay-1)-(1-InitVolume);
		}
	}
	
	void OnMouseUp(){
		tripped = true;
		
		if(MenuSounds){
			MenuSounds.audio.clip = LoadSound;
			MenuSounds.audio.Play();
		}
		
		if(blackCard){							//If black  card present
			blackCard.Trip();					//Trip black card
		}
	}
	
	/// <summary>
	/// Formats seconds as HH:MM:SS, each part padded to two digits. For example, 3725 gives
	/// "01:02:05". Hours are not capped, so 100 or more hours show three digits.
	/// </summary>
	void ConvertToTime(float time){
		TimeDisplay.text = string.Empty;
		
		//HH checks
		if(Mathf.FloorToInt((time/60f)/60f) < 10){
			TimeDisplay.text += "0";
		}
		TimeDisplay.text += Mathf.FloorToInt((time/60f)/60f);
		TimeDisplay.text += ":";
		
		//MM checks
		if(Mathf.FloorToInt((time/60f)%60f) < 10){
			TimeDisplay.text += "0";
		}
		TimeDisplay.text += Mathf.FloorToInt((time/60f)%60f);
		TimeDisplay.text += ":";
		
		//SS checks
		if(Mathf.FloorToInt(time%60f) < 10){
			TimeDisplay.text += "0";
		}
		TimeDisplay.text += Mathf.FloorToInt(time%60f);
	}
}
