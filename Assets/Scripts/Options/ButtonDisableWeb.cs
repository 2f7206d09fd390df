using UnityEngine;

public class ButtonDisableWeb : MonoBehaviour {
	
	//This script disables the button it is attached to when running on the web!
	public bool CompletelyTurnOff;		//Turns obj off entirly
	public string OnWebMessage = "Disabled on web";
	public GameObject OnWebCard;				//Card to display on the web instead of just overlay text
	public TextMesh ButtonText;
	public Material OnWebTextMat;
	
	// Use this for initialization
	void Start () {
		// Off the web, the web card is hidden. On the web it is left as set in the scene.
		if(!Application.isWebPlayer && OnWebCard){
			OnWebCard.active = false;
		}
		else if(Application.isWebPlayer){
			// Either the button stays visible, greyed and relabelled, with no collider so clicks
			// do nothing, or the whole object is switched off.
			if(!CompletelyTurnOff){
				ButtonText.renderer.material = OnWebTextMat; //Gray the damn text
				collider.enabled = false;					//Do not give use collider
				ButtonText.text = OnWebMessage;				//Give new text
			}
			else{
				ButtonText.renderer.enabled = false;
				gameObject.active = false;
			}
		}
	}
}
