/*
 * Loads, applies and saves the options menu's resolution, full-screen, mouse inversion,
 * sensitivity and two volume settings. On start it finds each option control's script and fills
 * the controls through their setters. On a desktop build the values come from an XML file beside
 * the game data, which is created with defaults first if it is absent. In the web player they come
 * from PlayerPrefs, but only when the Level key is above zero. Clicking this object applies the
 * chosen resolution and full-screen flag to the screen, then writes all six values back to the
 * same store.
 */
using UnityEngine;
using System.Xml;

public class OptionsApply : MonoBehaviour
{
	//References to our custom option controls.
	public GameObject ResolutionObj;
	public GameObject FullScreenObj;
	public GameObject MouseInversion;
	public GameObject MouseSens;
	public GameObject OverallVolumeObj;
	public GameObject MusicVolumeObj;

	//References to the scripts belonging to our controls.
	ResolutionOptions ResScript;
	CheckBox FSScript;
	CheckBox MIScript;
	SensitivityConvert MSScript;
	VolumeOptions MVolScript;
	VolumeOptions OVolScript;

	//Saving options.
	public bool WriteOptionsToDisk = true;

	/// <summary>
	/// The file lives in Application.dataPath, and both OnMouseDown and LoadSettings build the same
	/// path from this name.
	/// </summary>
	public string OptionsFileName = "PlyrSettings.txo"; //Name of the file to store the options in.

	//Function to start our controls' scripts up. Loads the settings from the save file.
	void Start()
	{
		//Assign our scripts.
		ResScript = ResolutionObj.GetComponent<ResolutionOptions>();
		FSScript = FullScreenObj.GetComponent<CheckBox>();
		MIScript = MouseInversion.GetComponent<CheckBox>();
		MSScript = MouseSens.GetComponent<SensitivityConvert>();
		OVolScript = OverallVolumeObj.GetComponent<VolumeOptions>();
		MVolScript = MusicVolumeObj.GetComponent<VolumeOptions>();


		// Desktop builds use the XML file; the web player branch reads PlayerPrefs keys written by
		// OnMouseDown instead.
		if(!Application.isWebPlayer)
		{
			LoadSettings();
		}
		else if(PlayerPrefs.GetInt("Level") > 0) //If the player is a webplayer and has a saved game.
		{
			// Missing keys fall back to the current screen size. The pair must equal an entry of
			// the resolution list exactly, or SetResolution picks the list's last entry.
			Vector2 res = new Vector2(PlayerPrefs.GetFloat ("ScreenX", Screen.width), PlayerPrefs.GetFloat("ScreenY", Screen.height));
			ResScript.SetResolution(res);
			// The flags are stored as the strings bool.ToString gives ("True"/"False"), and
			// bool.Parse reads them back without regard to case.
			FSScript.SetActive(bool.Parse (PlayerPrefs.GetString ("FullScreen", Screen.fullScreen.ToString())));
			MIScript.SetActive(bool.Parse (PlayerPrefs.GetString ("Inverted", "False")));
			MSScript.SetSens(PlayerPrefs.GetFloat("Sensitivity", 1.0f));
			OVolScript.SetVolume(PlayerPrefs.GetFloat("OverallVol", 1.0f));
			MVolScript.SetVolume (PlayerPrefs.GetFloat("MusicVol", 1.0f));

			// Applies the loaded resolution at once, reading full-screen back from the checkbox
			// that was just set.
			Screen.SetResolution( (int)res.x, (int)res.y, FSScript.GetValue() );
		}
		else //If the player is a webplayer and DOES NOT have a saved game.
		{
			// SetVolume(1) centres each slider, which the volume scripts read back as output 0 + 1
			// = 1.
			OVolScript.SetVolume(1.0f);
			MVolScript.SetVolume(1.0f);
		}
	}

	//Function to save options to disk.
	void OnMouseDown()
	{
		// The screen mode changes before saving in both branches, so it applies whichever store is
		// used.
		Vector2 res = ResScript.GetResolution();
		Screen.SetResolution( (int)res.x, (int)res.y, FSScript.GetValue() );

		if(!Application.isWebPlayer)
		{
			// XmlWriter.Create replaces any existing file at this path.
			XmlWriter xmlOut = XmlWriter.Create(Application.dataPath + "/" + OptionsFileName);

			//Step 1
			xmlOut.WriteStartDocument();
		
			xmlOut.WriteStartElement("ToxoSettings");

			//Resolution
			xmlOut.WriteStartElement("Resolution");
			// The two writes form a single text node such as "1280,720", which LoadSettings splits
			// at the comma.
			xmlOut.WriteString(res.x.ToString() + ",");
			xmlOut.WriteString(res.y.ToString());
			xmlOut.WriteEndElement();

			//FullScreen
			xmlOut.WriteStartElement("FullScreen");
			xmlOut.WriteString(FSScript.GetValue().ToString());
			xmlOut.WriteEndElement();


			//Inverted
			xmlOut.WriteStartElement("Inverted");
			xmlOut.WriteString(MIScript.GetValue().ToString());
			xmlOut.WriteEndElement();

			//Senseitivty
			xmlOut.WriteStartElement("Sensitivity");
			// Element names must match the ones LoadSettings compares against; any other name is
			// logged as unknown and its value ignored.
			xmlOut.WriteString(MSScript.GetSens().ToString());
			Debug.Log("MS: " + MSScript.GetSens());
			xmlOut.WriteEndElement();

			//Overall volume.
			xmlOut.WriteStartElement("OverallVolume");
			xmlOut.WriteString(OVolScript.GetVolume().ToString());
			Debug.Log("OV: " + OVolScript.GetVolume());
			xmlOut.WriteEndElement();

			//Music volume.
			xmlOut.WriteStartElement("MusicVolume");
			xmlOut.WriteString(MVolScript.GetVolume().ToString());
			Debug.Log("MV: " + MVolScript.GetVolume ());
			xmlOut.WriteEndElement();


			xmlOut.WriteEndElement ();

			//End Doc
			xmlOut.WriteEndDocument();

			// Close flushes the document to the file.
			xmlOut.Close();

			Debug.Log("Settings saved!");
		}
		else
		{
			// These are the same values as the XML branch, under the keys Start reads back. Save
			// commits them now rather than at quit.
			Vector2 rs = ResScript.GetResolution();
			PlayerPrefs.SetFloat("ScreenX", rs.x);
			PlayerPrefs.SetFloat("ScreenY", rs.y);
			PlayerPrefs.SetString("FullScreen", FSScript.GetValue().ToString() );
			PlayerPrefs.SetString("Inverted", MIScript.GetValue().ToString() );
			PlayerPrefs.SetFloat("Sensitivity", MSScript.GetSens() );
			PlayerPrefs.SetFloat("OverallVol", OVolScript.GetVolume());
			PlayerPrefs.SetFloat("MusicVol", MVolScript.GetVolume());
			PlayerPrefs.Save();
		}
	}
	//Function to load the options from the save file. If it doesn't exist, it will create it.
	void LoadSettings()
	{
		//SAVE FILE CREATION.
		if(!System.IO.File.Exists(Application.dataPath + "/" + OptionsFileName))
		{
			Debug.Log ("No settings found. Creating new prefs profile...");
			// Defaults are the current screen size and mode, no inversion, sensitivity 1 and both
			// volumes 1. The new file is then read below like any existing one.
			XmlWriter xmlOut = XmlWriter.Create(Application.dataPath + "/" + OptionsFileName);
			
			//Step 1
			xmlOut.WriteStartDocument();
			
			xmlOut.WriteStartElement("ToxoSettings");
			
			
			//Resolution
			xmlOut.WriteStartElement("Resolution");
			xmlOut.WriteString(Screen.width.ToString() + ",");
			xmlOut.WriteString(Screen.height.ToString() );
			xmlOut.WriteEndElement();
			
			//FullScreen
			xmlOut.WriteStartElement("FullScreen");
			xmlOut.WriteString(Screen.fullScreen.ToString() );
			xmlOut.WriteEndElement();
			
			
			//Inverted
			xmlOut.WriteStartElement("Inverted");
			xmlOut.WriteString("false");
			xmlOut.WriteEndElement();
			
			//Sensitivity
			xmlOut.WriteStartElement("Sensitivity");
			// A sensitivity of 1 means a centred slider, because SetSens subtracts 1 before
			// positioning it.
			xmlOut.WriteString("1");
			xmlOut.WriteEndElement();

			//Overall volume.
			xmlOut.WriteStartElement("OverallVolume");
			xmlOut.WriteString(1.0f.ToString());
			xmlOut.WriteEndElement();
			
			//Music volume.
			xmlOut.WriteStartElement("MusicVolume");
			xmlOut.WriteString(1.0f.ToString());
			xmlOut.WriteEndElement();
			
			
			xmlOut.WriteEndElement ();
			
			//End Doc
			xmlOut.WriteEndDocument();
			
			xmlOut.Close();
			
			Debug.Log("Settings saved!");
		}

		//SAVE FILE INTERPRETATION
		System.IO.StreamReader FileReader = new System.IO.StreamReader( Application.dataPath + "/" + OptionsFileName );
		XmlTextReader xmlFile = new XmlTextReader( FileReader );
		// With no resolver, the reader fetches no external DTDs or entities.
		xmlFile.XmlResolver = null;

		// Holds the name of the latest start element, and each text node is routed by it. This
		// works because every setting is one text value inside its own element.
		string CurElement = string.Empty;
		// Stays (0,0) if the file has no Resolution element, and that value reaches
		// Screen.SetResolution at the end.
		Vector2 res = new Vector2(0.0f, 0.0f);

		while( xmlFile.Read() )
		{
			switch( xmlFile.NodeType )
			{
			case XmlNodeType.Element:
				CurElement = xmlFile.Name;
				break;
			case XmlNodeType.Text:
				if(CurElement == "Resolution")
				{
					// ","[0] is the comma character, so "1280,720" splits into "1280" and "720".
					string[] temp = xmlFile.Value.Split( ","[0] ); //X,Y
					res = new Vector2( float.Parse(temp[0]),float.Parse(temp[1]) );
					ResScript.SetResolution(res);
				}
				else if(CurElement == "FullScreen")
				{
					FSScript.SetActive( bool.Parse( xmlFile.Value ) );
				}
				else if(CurElement == "Inverted")
				{
					MIScript.SetActive( bool.Parse( xmlFile.Value ) );
				}
				else if(CurElement == "Sensitivity")
				{
					MSScript.SetSens( float.Parse(xmlFile.Value) );
				}
				else if(CurElement == "OverallVolume")
				{
					OVolScript.SetVolume( float.Parse(xmlFile.Value) );
				}
				else if(CurElement == "MusicVolume")
				{
					MVolScript.SetVolume( float.Parse(xmlFile.Value) );
				}
				else if(CurElement !=  "ToxoSettings")
				{
					Debug.Log("ERROR: Unknown setting?");
				}
				break;
				
			}
		}
		xmlFile.Close();
		// Runs once after the whole file is read, using the last parsed resolution and the
		// full-screen state the checkbox was given.
		Screen.SetResolution( (int)res.x, (int)res.y, FSScript.GetValue() );
	}
}
