using UnityEngine;

using System.Xml;
using System.IO;
using System.Globalization;

/// <summary>
/// Trigger volume that saves the Level object's children to an XML file under Application.dataPath.
/// An existing file is never overwritten from here.
/// </summary>
public class LevelSaver : MonoBehaviour {
	
	public string CPFileName = "LevelSave.txo";		//File name
	
	public GameObject Level;						//The entire list of saveable items
	public bool DisplayVolume;						//Makes it failyrr easy to see the thing
	
	// Use this for initialization
	void Start () {
		// The volume is visible only when DisplayVolume is ticked, and it is hidden again after
		// the first entry.
		renderer.enabled = DisplayVolume;			//Set display volume state
		// A Level must be assigned, or present in the scene under that name, before the trigger
		// fires, because WriteLevel reads Level.transform.
		if(!Level)									//Find level if one is not specified
		Level = GameObject.Find("Level");
	}

	/// <summary>
	/// Any collider entering counts, not only the player.
	/// </summary>
	void OnTriggerEnter(){							//If object enters the level save volume
		if(!File.Exists(Application.dataPath+"/"+CPFileName)){	//If the file doesn't exist yet
			WriteLevel();								//Write the level
		}
		renderer.enabled = false;
	}
	
	/// <summary>
	/// Each element holds seven comma-separated values in invariant culture: world position x,y,z
	/// and then rotation quaternion x,y,z,w. For example "1.5,0,2,0,0,0,1".
	/// </summary>
	private void WriteLevel(){
		// This path must be built the same way as the one LoadGameBtn reads.
		XmlWriter writer = XmlWriter.Create(Application.dataPath+"/"+CPFileName);
		
		writer.WriteStartDocument();
		writer.WriteStartElement("LevelSave");
		
		//Loop through all seasible objects
		foreach(Transform child in Level.transform){
			// Only direct children are visited, so nested objects are not saved.
			if(child.name != "Coin"){		//Everything other than coins
			// The child's name becomes the element name, so it must be a valid XML name or the
			// writer throws.
			writer.WriteStartElement(child.name);		//Just to make things maintainable
			
			//Write Transform values
			writer.WriteString(child.position.x.ToString(CultureInfo.InvariantCulture)+",");
			writer.WriteString(child.position.y.ToString(CultureInfo.InvariantCulture)+",");
			writer.WriteString(child.position.z.ToString(CultureInfo.InvariantCulture)+",");
			
			writer.WriteString(child.rotation.x.ToString(CultureInfo.InvariantCulture)+",");
			writer.WriteString(child.rotation.y.ToString(CultureInfo.InvariantCulture)+",");
			writer.WriteString(child.rotation.z.ToString(CultureInfo.InvariantCulture)+",");
			
			// The last value has no trailing comma, so Split(',') yields exactly seven fields.
			writer.WriteString(child.rotation.w.ToString(CultureInfo.InvariantCulture));
			
			writer.WriteEndElement();					//Rinse & repeat
			}
		}
		
		writer.WriteEndElement();						//Close the list of things
		writer.WriteEndDocument();						//Rewind!
		// Close flushes the output. Without it the file can be left empty or cut short.
		writer.Close();									//Coffee break
		Debug.Log("Level Written!");
	}
}
