using UnityEngine;

public class MainMenuBtn : MonoBehaviour
{
	//Is this the start button.
	public bool StartButton = false;
	
	public GameObject MainMenuObj; //Menu where the camera is located.
	public Quaternion State; //Variable to determine camera location.
	//Yes / No Buttons
	public GameObject YesNoObj; //Buttons "Container"
	private bool YesNoVisible = false; //Are bttons visible

	//Internal transition update for Yes/No buttons appearance
	private Vector3 yesNoDestPos; //Internal variable:
	//				Where the buttons are going.
	public float YesNoOffScreenAmount = 3.0f;//Distance from centre to off screen
	public float YesNoSpeed = 4.5f; //Speed at which buttons slide in and out.
	public Vector3 OffScreenDirection = new Vector3(0,1.0f,0);
	//	Direction of button movement

	mainMenuCam MainMenuScript; //Reference to the camera's script.
	public string CPFileName = "LevelSave.txo";
	
	void Start ()
	{
		//Set start point for YesNo Buttons if they exist.
		if(StartButton)
		{
			// Park the buttons off screen and hide their renderers until first requested.
			yesNoDestPos = YesNoObj.transform.localPosition + (OffScreenDirection*YesNoOffScreenAmount);
			ToggleYesNo();
		}
		Screen.lockCursor = false;
		MainMenuScript = MainMenuObj.GetComponent("mainMenuCam") as mainMenuCam;
	}
	
	void OnMouseDown()
	{
		if(StartButton)
		{
			// && binds first: a web player with a saved Level above 0, or a save file next to the
			// data folder, asks Yes/No first.
			if ( Application.isWebPlayer && PlayerPrefs.GetInt("Level") > 0  ||
			    System.IO.File.Exists(Application.dataPath + "/" + CPFileName))
			{
				ChangeYesNo();
			}
			else
			{
				MainMenuScript.ChangeState(State);
				MainMenuScript.toggleStart();
				Debug.Log("LOADING LEVEL");
			}
		}
		else
		{
			MainMenuScript.ChangeState(State);
		}
	}
	
	void Update()
	{
		if(StartButton)
		{
			YesNoObj.transform.localPosition = Vector3.MoveTowards(YesNoObj.transform.localPosition, yesNoDestPos, Time.deltaTime*YesNoSpeed);
			// Hidden buttons keep their renderers on while sliding out and are turned off only
			// once they arrive.
			if(!YesNoVisible && YesNoObj.transform.localPosition == yesNoDestPos)
				ToggleYesNo();
		}
	}

	public void ToggleYesNo()
	{

		foreach( Transform child in YesNoObj.transform)
		{
			child.gameObject.renderer.enabled = YesNoVisible;
		}
	}

	public void ChangeYesNo()
	{
		//If visible, hide when called
		if(YesNoVisible)
		{
			YesNoVisible = false;
			// Offsets are applied to the current destination, so hiding and showing alternate
			// between the same two points.
			yesNoDestPos = yesNoDestPos + (OffScreenDirection*YesNoOffScreenAmount);
		}
		//If hidden, show when called
		else
		{
			YesNoVisible = true;
			// Renderers are enabled before sliding in so the buttons can be seen on the way.
			ToggleYesNo();
			yesNoDestPos = yesNoDestPos - (OffScreenDirection*YesNoOffScreenAmount);
		}
	}
}
