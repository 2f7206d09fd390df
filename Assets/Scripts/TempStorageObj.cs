using UnityEngine;

//Carries save data between scenes
//Used at start to see if the user wants to start a new save instead of resuming
public class TempStorageObj : MonoBehaviour {
	public Vector3 playerPosition;
	public Quaternion playerRotation;
	
	public int CBType;
	public int Coinage;
	
	public int SceneNumber;
	
	/// <summary>
	/// This defaults to true, so resuming a save requires setting it false.
	/// </summary>
	public bool NewGame = true; //Starting the game over? (and erasing data)
}
