/*
 * Reads music volume, overall volume, mouse inversion and sensitivity from the XML settings file
 * on desktop, or from PlayerPrefs on the web player. Start applies them once.
 */
using UnityEngine;
using System.IO;
using System.Xml;

//Applies the saved volume and mouse settings to the music, the listener and the mouse look scripts

public class SettingsReader : MonoBehaviour {
	
	private GameObject[] Musics;
	private float MusicVol = 1f;
	private float OverallVolume = 1f;
	private bool InvertMouse;
	private MouseLook MLScript;
	private MouseLook plrMLScript;
	private string OptionsFileName = "PlyrSettings.txo";
	private float Sens = 1f;
	
	// Use this for initialization
	void Start () {
		Musics = GameObject.FindGameObjectsWithTag("Music");
		
		if(!Application.isWebPlayer){
			ReadSettingsFile();
		}
		else if(PlayerPrefs.GetInt("Level") > 0){
			MusicVol = PlayerPrefs.GetFloat("MusicVol", 1f);
			OverallVolume = PlayerPrefs.GetFloat("OverallVol", 1f);
			InvertMouse = bool.Parse(PlayerPrefs.GetString("Inverted", "False"));
			Sens = PlayerPrefs.GetFloat("Sensitivity", 1f);
		}
		else{
			Debug.Log("Error reading settings. Defaults set.");
			MusicVol = 1f;
			OverallVolume = 1f;
			InvertMouse = false;
			Sens = 1f;
		}
		
		for(int i = 0; i < Musics.Length; i++){
			// MusicVol lowers each track by the same amount from its own starting level, clamped
			// at zero. With MusicVol 0.8, a track at 0.9 becomes 0.7 and one at 0.1 becomes 0.
			if(MusicVol - (1f - Musics[i].audio.volume) > 0){
				Musics[i].audio.volume = MusicVol - (1f - Musics[i].audio.volume);
			}
			else{
				Musics[i].audio.volume = 0;
			}
			Debug.Log("Set " + Musics[i].name + "'s volume to " + Musics[i].audio.volume);
		}
		
		AudioListener.volume = OverallVolume;
		
		MLScript = Camera.main.GetComponent<MouseLook>();
		plrMLScript = GameObject.FindWithTag("Player").GetComponent<MouseLook>();
		
		// Inversion flips only the camera's vertical look, while Sens scales both axes of the
		// camera and player MouseLook scripts.
		if(InvertMouse){
			MLScript.sensitivityY *= -1f;
		}
		
		plrMLScript.sensitivityY *= Sens;
		plrMLScript.sensitivityX *= Sens;
		MLScript.sensitivityY *= Sens;
		MLScript.sensitivityX *= Sens;
	}
	
	/// <summary>
	/// Elements missing from the file leave the field defaults of 1, 1, false and 1 untouched.
	/// </summary>
	private void ReadSettingsFile(){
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
					if(elementName == "MusicVolume"){
						MusicVol = float.Parse(Reader.Value);
					}
					if(elementName == "OverallVolume"){
						OverallVolume = float.Parse(Reader.Value);
					}
					if(elementName == "Inverted"){
						InvertMouse = bool.Parse(Reader.Value);
					}
					if(elementName == "Sensitivity"){
						Sens = float.Parse(Reader.Value);
					}
					break;
				}
			}
			Reader.Close();
		}
	}
}
