/*
 * Loads a checkpoint from a text file in the data folder at Start. The file holds label lines,
 * each one logged, between value lines in a fixed order: position x, y, z, then rotation x, y, z,
 * then CBType, Coinage and SceneNumber.
 */
using UnityEngine;
using System.IO;

public class CheckPointReader : MonoBehaviour {
	
	public GameObject HUD;
	public int CBType = 0;
	public Vector3 playerPosition;
	public Quaternion playerRotation;
	public int Coinage;
	
	public string CPFileName = "checkpoint.txocp";
	protected int SceneNumber = 0;
	
	private PlayerHUD HUDobj;
	
	// Use this for initialization
	void Start () {
		ReadFromDisk();
		HUDobj = HUD.GetComponent("PlayerHUD") as PlayerHUD;
	}
	
	void ReadFromDisk(){
		using(StreamReader Load = new StreamReader(Application.dataPath+"/"+CPFileName)){
		Debug.Log(Load.ReadLine());
		playerPosition.x = float.Parse(Load.ReadLine());
		playerPosition.y = float.Parse(Load.ReadLine());
		playerPosition.z = float.Parse(Load.ReadLine());
		Debug.Log(Load.ReadLine());
		playerRotation.x = float.Parse(Load.ReadLine());
		playerRotation.y = float.Parse(Load.ReadLine());
		playerRotation.z = float.Parse(Load.ReadLine());
		Debug.Log(Load.ReadLine());
		// Whole-number fields are parsed as floats and then floored, so a line reading 2.7 gives
		// 2.
		CBType = Mathf.FloorToInt(float.Parse(Load.ReadLine()));
		Debug.Log(Load.ReadLine());
		Coinage = Mathf.FloorToInt(float.Parse(Load.ReadLine()));
		Debug.Log(Load.ReadLine());
		SceneNumber = Mathf.FloorToInt(float.Parse(Load.ReadLine()));
		Load.Close();
		}
	}
	
	/// <summary>
	/// Replaces the value read from disk with the HUD's live count, so Start must have run to set
	/// HUDobj.
	/// </summary>
	public int GetCoinCount()
	{
		Coinage = HUDobj.GetCoinCount();
		return Coinage;
	}
	
	public int GetSceneNumber()
	{
		// A stored scene number of 0 is reported as scene 1.
		if(SceneNumber == 0)
		{
			SceneNumber = 1;
		}
		return SceneNumber;
	}
}
