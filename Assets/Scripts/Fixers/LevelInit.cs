using UnityEngine;

using System.Xml;
using System.IO;
using System.Globalization;

/// <summary>
/// Restores player stats and the state of every child under ToSaveName from an XML save file, or
/// from PlayerPrefs in the web player.
/// </summary>
public class LevelInit : MonoBehaviour {
	
	public bool debug;
	
	public string ToSaveName = "ToSave";	//Obj name in hierarchy
	public GameObject WebSaveObj;
	
	public bool loadLevel = true;
	
	public string CPFileName = "LevelSave.txo";
	
	private GameObject Level;
	private Transform[] LevelList;	//Array of transforms for savable objects
	
	private CoinPickupScript coin;
	
	//player properties
	private int CoinCount;
	private int BowType;
	private bool[] bows;
	
	private PlayerHUD HUDobj;
	private PlayerLevelSaver Saver;
	
	private bool OnWeb;		//Is the player on the web
	
	// Use this for initialization
	void Start () {
		OnWeb = Application.isWebPlayer;
		
		Level = GameObject.Find(ToSaveName);
		
		HUDobj = (PlayerHUD) GameObject.Find("PlayerHUD").GetComponent("PlayerHUD");
		
		//File saving
		if(!OnWeb){
			// The level is only loaded when the file exists; the web player uses PlayerPrefs
			// instead.
			if(loadLevel && File.Exists(Application.dataPath+"/"+CPFileName)){
				//Set up aray
				int counter = Level.transform.childCount;
				LevelList = new Transform[counter];
				
				//Uses foreach in order to navigate childs accuratly (for some reason)
				counter = 0;
				
				if(debug)
				Debug.Log("**Aranging 'to-be-saved' objects into list:");
				// Children are listed in hierarchy order, so the nth element closed in the file
				// maps to the nth child.
				foreach(Transform child in Level.transform){
					LevelList[counter] = child;
					if(debug)
					Debug.Log("\t["+counter+"]: "+LevelList[counter].name);
					
					counter++;
				}
				
				
				//File navigation
				counter = 0;  //Redunduncy is not my issue.
				
				//file stuff
				StreamReader readStream = new StreamReader(Application.dataPath+"/"+CPFileName);		//Read is self explanatory
				XmlTextReader reader = new XmlTextReader(readStream);																		//Sets up a reader for an XML file (which our file is structured like)
				// With no resolver, the reader fetches no external entities or DTDs.
				reader.XmlResolver = null;
				string CurrNode = string.Empty;	//Keep track of the current node
				
				//additional data
				bool activation = true;			//Coins
				string[] data = new string[0];	//Transform data
				Vector3 PlayerPos = GameObject.FindWithTag("Player").transform.position;	//Player position
				Quaternion PlayerRot = new Quaternion(0f,0f,0f,1f);	//Player rotation
				
				if(debug){
					Debug.Log("_______________________________________");
					Debug.Log("**_______________________________________Beginning XML readout...");
				}
				
				
				int SceneNumber = Application.loadedLevel;
				// Stays true until a SceneNumber matching the loaded scene is read. Until then
				// transform values are not parsed and coin activation is not applied, while time,
				// bows and player stats still are.
				bool InitLevel = true;
				
				while(reader.Read())										//Reads next node/lin/whatever in file
				{
					switch(reader.NodeType)
					{
						case XmlNodeType.Element:								//What type of node is declared (<..> or <../>)
							CurrNode = reader.Name;								//Keeps track of current node to determine where to dump values
							break;
						
						case XmlNodeType.Text:								//What type of node is declared
							data = reader.Value.Split(',');					//Recieve all transform values seperated by comma
							
							//assing coin data
							if(InitLevel == false){
								if(CurrNode == "Coin"){
						        	activation = true;						//Acquire activation
						            // A coin's first value is its activation flag.
						            activation = bool.Parse(data[0]);	//Parse
									
									//Set PlayerPos to an arbitrary value to ensure it doesn't bring with it the transform data of the player
									//from the previous file read.
									PlayerPos = new Vector3(1f,1f,1f);
									
									if(debug)
					            	    Debug.Log("Found Coin @ "+counter
					            	        +"; Activity: "+activation);
					            }
							}
				            
							//If the save file has the same scene number (save for the initilization level) continue to 
							//populate objects
							if(CurrNode=="SceneNumber"){
								// The scene number must come before the object entries for their
								// transforms to be applied.
								if(SceneNumber == int.Parse(data[0])){
									InitLevel = false;
								}
								else{
									if(debug)
									Debug.Log("\t~~Looks like this is a new level!~~");
								}
							}
							
							//assign time (if there's time... )
							else if(CurrNode=="TimePlayed"){
								// Parsed with the invariant culture so a decimal point reads the
								// same on every locale.
								HUDobj.SetClock(float.Parse(data[0], CultureInfo.InvariantCulture));
							}
							
							//Bow information
							else if(CurrNode=="BowInformation"){
								if(debug)
								Debug.Log("Setting bow lock values:");
								int c = 0;
								// Exactly five flags are read into an array one shorter than the
								// value count, so the text needs at least six values.
								bows = new bool[data.Length - 1];
								for(; c<5; c++){
									if(debug)
									Debug.Log("\t - Is bow #"+c+" unlocked? "+data[c].ToString());
									
									bows[c] = bool.Parse(data[c]);
								}
								
								HUDobj.SetUnlockedBows(bows);
							}
							
							//Set other transform data
							else if(!InitLevel && CurrNode != "Coin"){
								// Any other text node carries seven values: position x, y, z, then
								// rotation x, y, z, w.
								PlayerPos.x = float.Parse(data[0], CultureInfo.InvariantCulture);
	            	            PlayerPos.y = float.Parse(data[1], CultureInfo.InvariantCulture);
	            	            PlayerPos.z = float.Parse(data[2], CultureInfo.InvariantCulture);
								
								PlayerRot.x = float.Parse(data[3], CultureInfo.InvariantCulture);
								PlayerRot.y = float.Parse(data[4], CultureInfo.InvariantCulture);
								PlayerRot.z = float.Parse(data[5], CultureInfo.InvariantCulture);
								PlayerRot.w = float.Parse(data[6], CultureInfo.InvariantCulture);
							}
							
							
				            //Player data: coins, bow and gulls
				            if(CurrNode=="Player"){
				                if(debug)
				                    Debug.Log("Found Player @ "+counter);
								
				                // Player text continues after the seven transform values with
				                // coins, bow and gulls killed at indexes 7, 8 and 9.
				                CoinCount = int.Parse(data[7]);
			                BowType = int.Parse(data[8]);
				                
								HUDobj.SetCoinage(int.Parse(data[7]));
								HUDobj.SetCurrentBow(int.Parse(data[8]));
								HUDobj.SetGullsKilled(int.Parse(data[9]));
				            }
				            
				            break;
							
						case XmlNodeType.EndElement:							//What type of node is declared (</..>)
							
							//Set as long as the list is smaller than the number of savable objects & it isn't the scenenumber 
							//or document head
							if(counter < Level.transform.childCount && CurrNode != "LevelSave" && CurrNode != "SceneNumber"){
								SetObject(CurrNode, PlayerPos, PlayerRot, activation, counter, InitLevel);
							}
				            //Don't advance the counter if the player and sceneNumber is triggered.
							if(CurrNode != "LevelSave" && CurrNode != "SceneNumber") {
					            counter++;
								if(debug)
								Debug.Log("Heading to object "+counter+" / "+Level.transform.childCount);
							}
							
							break;
					}
				}
				
				reader.Close();
				
				if(debug){
					Debug.Log("**_______________________________________Ending level initilization!");
					Debug.Log("_______________________________________");
				}
			}
			else{
				Debug.Log("Save file does not exist yet. Skipping initilization of level from save state.");
			}
			
			// Applied again after loading; BowType is still zero if no Player entry was read.
			HUDobj.SetCurrentBow(BowType);
		}
		else if(loadLevel){
			// Position is restored only in the saved level, while stats are always restored.
			if(Application.loadedLevel == PlayerPrefs.GetInt("Level")){
				GameObject.FindWithTag("Player").transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"), PlayerPrefs.GetFloat("PlayerY"), PlayerPrefs.GetFloat("PlayerZ"));
			}
			
			HUDobj.SetGullsKilled( (PlayerPrefs.GetInt("Gulls")));
			HUDobj.SetCurrentBow(PlayerPrefs.GetInt("Bow"));
			HUDobj.SetCoinage(PlayerPrefs.GetInt("Coins"));
			HUDobj.SetClock(PlayerPrefs.GetFloat("Time"));
		}
		
		Saver = (PlayerLevelSaver) GameObject.FindWithTag("Player").GetComponent("PlayerLevelSaver");
		// Saves shortly after startup so the restored state is written back right away.
		Invoke("Save", 0.01f);
	}
	
	public void Save(){
		Saver.WriteLevel(true);
	}
	
	/// <summary>
	/// Coins only change activation when the saved scene matches. Other objects take the position
	/// and rotation from the last parsed transform.
	/// </summary>
	void SetObject(string Name, Vector3 pos, Quaternion rot, bool activation, int slot, bool newLv){
		if(Name == "Player" && debug){
			Debug.Log("\t- Coin count ("+CoinCount+") and bow type ("+BowType+") set!");
		}
		
		//Assign coin activation
		if(Name == "Coin"){
			// newLv is true when the save's scene did not match, so coins keep their scene state.
			if(!newLv){
				coin = (CoinPickupScript) LevelList[slot].GetComponent("CoinPickupScript");
				if(coin){
					coin.SetActivation(activation);
					coin = null;
					if(debug){
						Debug.Log("\t- Setting coin "+slot+" activity to "+ activation);
					}
				}
			}
		}
		
		//or just regular objects
		else{
			LevelList[slot].position = pos;
			LevelList[slot].rotation = rot;
			if(debug){
				Debug.Log("\t- Slot "+slot+"("+Name+") set to: "+pos+"; "+rot);
			}
		}
	}
}
