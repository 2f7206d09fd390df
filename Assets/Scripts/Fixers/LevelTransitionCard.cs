using UnityEngine;

/// <summary>
/// Full-screen black card. It fades from solid black to clear when the scene starts, and back to
/// black when Trigger is called.
/// </summary>
public class LevelTransitionCard : MonoBehaviour {
	
	public float TransitionSpeed = 0.75f;
	public GameObject LoadingDisplay;
	
	private bool triggered;
	
	private Color SolidBlack = new Color(0f, 0f, 0f, 1f);		//Solid black
	private Color TransBlack = new Color(0f, 0f, 0f, 0f);		//Transparent Black
	private Color CurrentColor;
	
	private FPSInputController PlayerInput;
	
	private bool initialize;
	
	// Use this for initialization
	void Start () {
		Init();
		PlayerInput = (FPSInputController) GameObject.FindWithTag("Player").GetComponent("FPSInputController");
	}
	
	// Update is called once per frame
	void Update () {
		//Make black
		if(triggered){
			// Going to black runs four times faster than fading in. With speed 0.75, alpha moves 3
			// per second, so the card is solid in about a third of a second.
			CurrentColor = Vector4.MoveTowards(CurrentColor, SolidBlack, Time.deltaTime*(TransitionSpeed*4));
			// Changing sharedMaterial recolours every object that uses this material.
			renderer.sharedMaterial.color = CurrentColor;
		}
		
		//Fade in
		if(initialize){
			CurrentColor = Vector4.MoveTowards(CurrentColor, TransBlack, Time.deltaTime*(TransitionSpeed));
			renderer.sharedMaterial.color = CurrentColor;
			
			// MoveTowards lands exactly on its target, so this equality does end the fade-in.
			if(CurrentColor == TransBlack){
				initialize = false;
			}
		}
	}
	
	/// <summary>
	/// The text follows the current triggered flag, so set the flag before calling this.
	/// </summary>
	public void ToggleText(){					//Toggles visibility of the Loading Text
		if(LoadingDisplay.renderer){
			LoadingDisplay.renderer.enabled = triggered;
		}
		
		foreach(Transform child in LoadingDisplay.transform){
			child.renderer.enabled = triggered;
		}
	}
	
	public void Trigger(){						//Called on when the black should fade in.
		triggered = true;
		ToggleText();							//Turn the loading text on
		PlayerInput.enabled = false;
	}
	
	public void Init(){							//Initilize for transition to occur
		triggered = false;
		ToggleText();							//Loading off
		
		initialize = true;						//Fade in
		CurrentColor = SolidBlack;				//Solid black to start
		renderer.sharedMaterial.color = CurrentColor;
		
	}
}
