using UnityEngine;

//The Yes / No buttons that the start button slides in when there is a saved game.
public class YesNoBtn : MonoBehaviour
{
	//Is this the Yes button (start a new game), else the No button.
	public bool YesButton = false;
	public GameObject StartButtonObj; //The start button, holding the Yes/No buttons.

	void OnMouseDown()
	{
		MainMenuBtn StartScript = StartButtonObj.GetComponent("MainMenuBtn") as MainMenuBtn;
		// Yes gives the start button's State to the menu camera and starts; No keeps the save and
		// only swaps the buttons back.
		if(YesButton)
		{
			//The camera deletes the previous save before it loads the start scene.
			mainMenuCam MainMenuScript = StartScript.MainMenuObj.GetComponent("mainMenuCam") as mainMenuCam;
			MainMenuScript.ChangeState(StartScript.State);
			MainMenuScript.toggleStart();
			Debug.Log("LOADING LEVEL");
		}
		else
		{
			StartScript.ChangeYesNo(); //Keep the save, hide the buttons.
		}
	}
}
