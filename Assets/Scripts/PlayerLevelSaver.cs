/*
 * Saves the current level to PlayerPrefs on the web player and to an XML file beside the game data
 * elsewhere, then shows the HUD's saved notice. Start caches the platform flag, the object whose
 * children are saved, and the HUD that supplies coins, bow, gulls, clock and unlocked bows. After
 * a file write, Saved blocks further file writes until Update has counted SaveGap seconds or
 * ResetSaveTimer clears it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Globalization;

public class PlayerLevelSaver : MonoBehaviour {
	private GameObject Level;
	private int gulls;
	private bool Saved;
	private float Timer;
	private PlayerHUD HUDobj;
	private Vector3 tempPlayerPos;
	private Quaternion tempPlayerRot;
	private bool OnWeb;
	
	public string ToSaveName = "ToSave";
	public string CPFileName = "LevelSave.txo";
	public float SaveGap = 4.5f; //The full length of the save+print animation
	
	// Use this for initialization
	void Start () {
		OnWeb = Application.isWebPlayer;
		
		// On the web player the save object is never looked up, because WriteLevel returns from
		// its PlayerPrefs branch before it would use it.
		if(!OnWeb){Level = GameObject.Find(ToSaveName);}
		
		HUDobj = GameObject.Find("PlayerHUD").GetComponent(typeof(PlayerHUD)) as PlayerHUD;
	}
	
	// Update is called once per frame
	void Update () {
		// Timer only advances while a save is on cooldown. Once it passes SaveGap, Saved clears
		// and the next WriteLevel writes the file again.
		if(Saved == true && Timer <= SaveGap){
			Timer += Time.deltaTime;
		}
		
		if(Timer > SaveGap){
			Timer = 0;
			Saved = false;
			Debug.Log("Able to save again...");
		}
	}
	
	/// <summary>
	/// When IncludePlayer is false, the save keeps the player's previously saved position and
	/// rotation. When it is true, the save records where the player stands now.
	/// </summary>
	public void WriteLevel(bool IncludePlayer){
		if(OnWeb){
			PlayerPrefs.SetInt("Coins", HUDobj.GetCoinCount());
			PlayerPrefs.SetInt("Bow", HUDobj.GetCurrentBow());
			PlayerPrefs.SetFloat("Time", HUDobj.GetClock());
			
			if(IncludePlayer){
				PlayerPrefs.SetFloat("PlayerX", GameObject.FindWithTag("Player").transform.position.x);
				PlayerPrefs.SetFloat("PlayerY", GameObject.FindWithTag("Player").transform.position.y);
				PlayerPrefs.SetFloat("PlayerZ", GameObject.FindWithTag("Player").transform.position.z);
			}
			
			PlayerPrefs.SetInt("Gulls", HUDobj.GetGullsKilled());
			
			PlayerPrefs.SetInt("Level", Application.loadedLevel);
			
			PlayerPrefs.Save();
			return;
		}
		
		// Without the save object, no file is written and the saved notice is not shown.
		if(!Level){return;}
		
		// Recovers the Player element's position xyz and rotation xyzw from the existing save into
		// tempPlayerPos and tempPlayerRot. If the file is absent, they keep whatever they held
		// before.
		if(!OnWeb && !IncludePlayer){
			if(File.Exists(Application.dataPath + "/" + CPFileName)){
				StreamReader PlyrTSR = new StreamReader(Application.dataPath + "/" + CPFileName);
				XmlTextReader Reader = new XmlTextReader(PlyrTSR);
				Reader.XmlResolver = null;
			
				string elementName = string.Empty;
			
				string[] Values = new string[0];
			
				while (Reader.Read()) {
					switch(Reader.NodeType){
					case XmlNodeType.Element:
						elementName = Reader.Name;
						break;
					case XmlNodeType.Text:
						// Only the first seven comma-separated entries are used here, so the coin,
						// bow and gull counts that follow in the Player text are ignored.
						Values = Reader.Value.Split(","[0]);
						if(elementName == "Player"){
							tempPlayerPos.x = float.Parse(Values[0], CultureInfo.InvariantCulture);
							tempPlayerPos.y = float.Parse(Values[1], CultureInfo.InvariantCulture);
							tempPlayerPos.z = float.Parse(Values[2], CultureInfo.InvariantCulture);
							tempPlayerRot.x = float.Parse(Values[3], CultureInfo.InvariantCulture);
							tempPlayerRot.y = float.Parse(Values[4], CultureInfo.InvariantCulture);
							tempPlayerRot.z = float.Parse(Values[5], CultureInfo.InvariantCulture);
							tempPlayerRot.w = float.Parse(Values[6], CultureInfo.InvariantCulture);
						}
						break;
					}
				}
				Reader.Close();
			}
		}
		
		// During the cooldown the file is left untouched, but the saved notice at the end still
		// shows.
		if(!Saved){
			XmlWriter Writer = XmlWriter.Create(Application.dataPath + "/" + CPFileName);
			
			Writer.WriteStartDocument();
			
			Writer.WriteStartElement("LevelSave");
			
			Writer.WriteStartElement("SceneNumber");
			
			Writer.WriteString(Application.loadedLevel.ToString());
			
			Writer.WriteEndElement();
			
			foreach(Transform t in Level.transform){
				if(t.name != "Coin"){
					// Player-tagged children are written under the tag name, whatever the object
					// is called, so the reader above finds them as Player.
					if(t.tag == "Player"){Writer.WriteStartElement(t.tag);}
					else{Writer.WriteStartElement(t.name);}
				
					 if(t.tag == "Player" && IncludePlayer == false){
					 	Writer.WriteString(tempPlayerPos.x.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(tempPlayerPos.y.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(tempPlayerPos.z.ToString(CultureInfo.InvariantCulture) + ",");
						
						Writer.WriteString(tempPlayerRot.x.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(tempPlayerRot.y.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(tempPlayerRot.z.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(tempPlayerRot.w.ToString(CultureInfo.InvariantCulture) + ",");
					}
					else{
						Writer.WriteString(t.position.x.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(t.position.y.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(t.position.z.ToString(CultureInfo.InvariantCulture) + ",");
						
						Writer.WriteString(t.rotation.x.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(t.rotation.y.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(t.rotation.z.ToString(CultureInfo.InvariantCulture) + ",");
						Writer.WriteString(t.rotation.w.ToString(CultureInfo.InvariantCulture) + ",");
					}
			
					// For example, a player at (1,2,3) with identity rotation, 5 coins, bow 2 and
					// no gulls gives the text 1,2,3,0,0,0,1,5,2,0.
					if(t.tag == "Player"){
						Writer.WriteString(HUDobj.GetCoinCount() + ",");
						Writer.WriteString(HUDobj.GetCurrentBow() + ",");
						Writer.WriteString(HUDobj.GetGullsKilled().ToString());
					}
				}
				
				if(t.name == "Coin"){
					Writer.WriteStartElement(t.name);
					CoinPickupScript CPoint = t.GetComponent(typeof(CoinPickupScript)) as CoinPickupScript;
					Writer.WriteString(CPoint.GetActivity().ToString());
				}
				
				Writer.WriteEndElement();
			}
			
			Writer.WriteStartElement("TimePlayed");
			Writer.WriteString(HUDobj.GetClock().ToString(CultureInfo.InvariantCulture));
			Writer.WriteEndElement();
			
			Writer.WriteStartElement("BowInformation");
			
			// Each entry of the unlocked-bow list is written followed by a comma, the last one
			// included.
			for(int i = 0; i < HUDobj.GetUnlockedBows().Length; i++){
				Writer.WriteString(HUDobj.GetUnlockedBows()[i] + ",");
			}
			Writer.WriteEndElement();
			
			Writer.WriteEndElement();
			
			Writer.WriteEndDocument();
			
			Writer.Close();
			
			Saved = true;
			
			Debug.Log("Level Written!");
		}
		HUDobj.GameSavedShow();
	}
	
	/// <summary>
	/// Ends the cooldown at once, so the next WriteLevel writes the file without waiting SaveGap
	/// seconds.
	/// </summary>
	public void ResetSaveTimer(){
		Timer = 0;
		Saved = false;
			
		Debug.Log("Able to save again...");
	}
}
