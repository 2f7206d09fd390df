/*
 * Applies the screen resolution, full-screen flag and overall volume from the XML settings file
 * beside the game data. When the file is missing, current settings are left alone.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;

//This script initalizes basic settings- should be present at the main menu

public class SettingsInit : MonoBehaviour {
	
	public string OptionsFileName = "PlyrSettings.txo";
	
	// Use this for initialization
	void Start () {
		if(File.Exists(Application.dataPath + "/" + OptionsFileName)){
			StreamReader PlyrTSR = new StreamReader(Application.dataPath + "/" + OptionsFileName);
			XmlTextReader Reader = new XmlTextReader(PlyrTSR);
			Reader.XmlResolver = null;
			
			string elementName = string.Empty;
			
			while (Reader.Read()) {
				switch(Reader.NodeType){
				case XmlNodeType.Element:
					elementName = Reader.Name;
					break;
				case XmlNodeType.Text:
					if(elementName == "Resolution"){
						string[] Values = Reader.Value.Split(","[0]);
						// Resolution text is width,height. The mode changes only when the stored
						// width differs from the current width, and the current full-screen state
						// is kept.
						if(Screen.currentResolution.width != int.Parse(Values[0])){
							Screen.SetResolution(int.Parse(Values[0]), int.Parse(Values[1]), Screen.fullScreen);
						}
					}
					else if(elementName == "FullScreen"){
						Screen.fullScreen = bool.Parse(Reader.Value);
					}
					else if(elementName == "OverallVolume"){
						AudioListener.volume = float.Parse(Reader.Value);
					}
					else if(elementName != "ToxoSettings"){
						Debug.Log("ERROR: Unknown setting?");
					}
					break;
				}
			}
			Reader.Close();
		}
		else{
			Debug.Log("No settings found... Continuing to run with current settings.");
		}
	}
}
