using UnityEngine;

public class PlayerHUD : MonoBehaviour
{
	//UI Elements.
	public Texture2D CursorImage;
	public float CursorScale = 0.125f;

	public GameObject DialogueBox;
	public GameObject CoinCount;

	public GameObject PurchaseButton;
	public GameObject DeclineButton;
	public GameObject PauseMenu;
	public GameObject ControlsMenu;
	public TextMesh TimeDisplay;
	public GameObject GameSavedDisplay;
	public GameObject LevelTransitionDisplay;
	public GameObject DeathTint;

	public float CoinCountHideDelay = 1.0f;

	//General Bow Management
	public int CurrentBow;
	GameObject[] Bows;
	int GullsKilled;

	GameObject PlayerObj;

	//Accessing the HUD parts for updating text / textures
	CrossbowSwitcher Switcher;
	bool[] UnlockedBows; //Bow Loadout

	float timer; //Timer that keeps track of how long to show the coins for
	PurchaseButton PBS;
	DialogueBoxScript DBS;
	GameSaveDisplay GSD;
	bool CCF; //Flag to say whether or not CCS needs to be hidden Default: false
	LevelTransitionCard LTD;
	StatueInteraction currentlyPurchased;
	//Prebuilt display flags.
	bool Paused;
	bool cMenu; //Whether to display the controls menu or not
	
	MouseLook FPSMouseLook; //Reference to the mouselook script.
	
	CoinCounterScript CCS; //Reference to the coin counting UGUI object.
	float CLOCK;
	// Use this for initialization.
	void Start ()
	{

		if(CursorImage)
			Screen.showCursor = false;

		PlayerObj = GameObject.FindWithTag("Player");

		// Assign script references.
		Switcher = GameObject.Find("CrossbowSwitcher").GetComponent("CrossbowSwitcher") as CrossbowSwitcher;
		BowStorage tempbs = GameObject.Find("Bows").GetComponent("BowStorage") as BowStorage;
		Bows = tempbs.GetBows();

		GSD = GameSavedDisplay.GetComponent("GameSaveDisplay") as GameSaveDisplay;
		DBS = DialogueBox.GetComponent("DialogueBoxScript") as DialogueBoxScript;
		PBS = PurchaseButton.GetComponent("PurchaseButton") as PurchaseButton;
		CCS = CoinCount.GetComponent("CoinCounterScript") as CoinCounterScript;
		LTD = LevelTransitionDisplay.GetComponent("LevelTransitionCard") as LevelTransitionCard;

		FPSMouseLook = GameObject.Find("Main Camera").GetComponent("MouseLook") as MouseLook; //Reference to the mouselook script.

		//Pre-set UI elements hiding
		DialogueBoxHide();
		CoinCountFade();
		PurchaseButtonHide();
		DeclineButtonHide();
		PauseMenuHide();
		HideConMenu();

		Screen.lockCursor = true;
	}
	void OnGUI()
	{
		// The custom cursor is drawn only while paused; Start hides the system cursor whenever
		// CursorImage is set.
		if(CursorImage && Paused)
		{
			Vector3 mp = Input.mousePosition;
			// Input.mousePosition has its origin at the bottom-left and GUI at the top-left, so y
			// is flipped.
			Rect r = new Rect( mp.x, Screen.height - mp.y, CursorImage.width*CursorScale, CursorImage.height*CursorScale);
			GUI.Label(r, CursorImage);
		}
	}
	// Update is called once per frame
	void Update ()
	{
		//Count up the player's game time.
		CLOCK += Time.deltaTime;

		if(TimeDisplay)
		{
			//Convert the clocktime into readable time.
			ConvertToTime(CLOCK);
		}

		//Control the coin counter display fade.
		if(CoinCount && CCF == true )
		{
			timer += Time.deltaTime;

			// With the default delay of 1, the counter hides about one second after CoinCountFade.
			if(timer >= CoinCountHideDelay)
			{
				CoinCountHide();
				CCF = false;
				timer = 0.0f;
			}
		}

		//Pause Menu Check
		if( !Paused && Input.GetButtonUp ( "escape")  && !cMenu )
		{
			PauseMenuAppear();
			Screen.lockCursor = false;
		}
		else if( Paused && Input.GetButtonUp("escape"))
		{
			PauseMenuHide();
			Screen.lockCursor = true;
		}

		//If paused and "Use" is pressed- return to the main menu.
		if(Paused && Input.GetButtonDown ("Use") )
		{
			// timeScale carries over into the loaded scene, so it is reset before leaving.
			Time.timeScale = 1.0f; //Reset timescale.
			Application.LoadLevel("MainMenu"); //Load the main menu.
			Screen.lockCursor = false;
		}
		//Not Paused? Hide the Mouse.
		if(!Paused)
		{
			Screen.lockCursor = true;
		}

		//Controller Mapping
		if(!cMenu && !Paused && Input.GetKeyUp (KeyCode.C) )
		{
			cMenu = true;
			Time.timeScale = 0.001f;
			ShowConMenu();
		}
		else if(cMenu && Input.GetKeyUp (KeyCode.C))
		{
			cMenu = false;
			Time.timeScale = 1.0f;
			HideConMenu();
		}



	}
	public void HideConMenu()
	{
		foreach(Transform child in ControlsMenu.transform)
		{
			child.renderer.enabled = false;
		}
		PlayerObj.active = true;
		FPSMouseLook.enabled = true;
	}
	public void ShowConMenu()
	{
		foreach(Transform child in ControlsMenu.transform)
		{
			child.renderer.enabled = true;
		}
		PlayerObj.active = false;
		FPSMouseLook.enabled = false;
	}

	/// <summary>
	/// Fetches CCS again if it is not yet assigned, which covers calls that arrive before Start.
	/// </summary>
	public void SetCoinage( int val )
	{
		if(!CCS)
		{
			CCS = CoinCount.GetComponent("CoinCounterScript") as CoinCounterScript;
		}
		CCS.SetCoins( val );
	}

	public void RemoveCoins( int subVal )
	{
		// Coins never go below zero: with 3 coins, removing 5 leaves 0.
		if(GetCoinCount() - subVal < 0)
		{
			subVal = 0;
			// CCS is set by the GetCoinCount call above, so that check must stay first.
			CCS.SetCoins( subVal );
		}
		else
		{
			CCS.RemoveCoins( subVal );
		}
	}

	//Display the pause menu.
	public void PauseMenuAppear()
	{
		if(PauseMenu)
		{
			PauseMenu.active = true;
			Paused = true;

			PlayerObj.active = false;
			FPSMouseLook.enabled = false;
			Screen.lockCursor = false;
			CoinCountAppear();
			foreach(Transform child in PauseMenu.transform)
			{
				child.gameObject.active = true;
			}

			Switcher.ShowSwitcher();
		}

		// The time scale changes even when no PauseMenu is assigned.
		Time.timeScale = 0.001f;
	}
	//Hide the pause menu.
	public void PauseMenuHide()
	{
		if(PauseMenu)
		{
			Paused = false;

			PlayerObj.active = true;
			FPSMouseLook.enabled = true;
			Screen.lockCursor = true;
			CoinCountFade();
			foreach(Transform child in PauseMenu.transform)
			{
				child.gameObject.active = false;
			}

			PauseMenu.active = false;
			Switcher.HideSwitcher();
		}

		Time.timeScale = 1.0f;
	}
	//Returns Paused state.
	public bool GetPaused()
	{
		return Paused;
	}

	//Dialogue Box.

	//Change the look of the Dialogue box, and set it to appear.
	public void DialogueBoxAppear(string name, string text, Texture2D voicePic, float time, Color nc, Color tc)
	{
		if(DialogueBox)
		{
			DBS.BoxAppear(true);
			DBS.SetText(name, text);
			DBS.SetMat(voicePic);
			DBS.SetTimer(time);
			DBS.SetTextColor(tc);
			DBS.SetNameColor(nc);

		}
	}
	//Hide the Dialogue Box
	public void DialogueBoxHide()
	{
		if(DialogueBox)
		{
			DBS.BoxAppear(false);
		}
	}
	//Coin Counter
	//Displays the Coin Counter.
	public void CoinCountAppear()
	{
		if(CoinCount)
		{
			CCF = false;
			timer = 0.0f;
			CCS.SetVisible(false);
		}
	}
	//Makes the Coin Counter fade away (fade is proogrammed to use "CoinCountHideDelay" - default 1 second.
	public void CoinCountFade()
	{
		CCF = true;
	}
	//Calls CCS to hide the Coincount HUD element.
	public void CoinCountHide()
	{
		if(CoinCount)
		{
			CCS.SetVisible(true);
		}
	}

	//Purchase Button

	//Displays the Purchase button.
	public void PurchaseButtonAppear( int cost, StatueInteraction SIC )
	{
		if (PurchaseButton)
		{
			PurchaseButton.active = true;
			PBS.SetActive(true, cost, SIC );
			currentlyPurchased = SIC;
			foreach(Transform child in PurchaseButton.transform)
			{
				child.gameObject.active = true;
			}
		}
	}
	//Hide the purchase button.
	public void PurchaseButtonHide()
	{
		if(PurchaseButton)
		{
			// Before any PurchaseButtonAppear, currentlyPurchased is still null.
			PBS.SetActive(false, 0, currentlyPurchased );
			PurchaseButton.active = false;
			foreach(Transform child in PurchaseButton.transform)
			{
				child.gameObject.active = false;
			}
		}
	}

	//Decline Button

	//Decline button with prompt.
	public void DeclineButtonAppear()
	{
		if(DeclineButton)
		{
			DeclineButton.active = true;
			foreach(Transform child in DeclineButton.transform)
			{
				child.gameObject.active = true;
			}
		}
	}
	//Hide Decline button.
	public void DeclineButtonHide()
	{
		if(DeclineButton)
		{
			DeclineButton.active = false;
			foreach(Transform child in DeclineButton.transform)
			{
				child.gameObject.active = false;
			}
		}
	}

	//Crossbow

//Get the player's coin count at any time.
	public int GetCoinCount()
	{
		if(!CCS)
		{
			CCS = CoinCount.GetComponent("CoinCounterScript") as CoinCounterScript;
		}
		return CCS.GetCoinCount();
	}

	//Returns the array of unlocked bow states. True = unlocked.
	public bool[] GetUnlockedBows()
	{
		// Reads fresh from the switcher on every call, so callers get its current state.
		UnlockedBows = Switcher.GetUnlocked();
	
		return UnlockedBows;
	}
	//Overwrites the unlocked bows in the switcher.
	public void SetUnlockedBows( bool[] unlocked )
	{
		UnlockedBows = unlocked;
		if(!Switcher)
		{
			Switcher = GameObject.Find("CrossbowSwitcher").GetComponent("CrossbowSwitcher") as CrossbowSwitcher;
		}
		Switcher.SetUnlocked(UnlockedBows);
	}

//Set the player's current bow.
	public void SetCurrentBow( int val )
	{
		CurrentBow = val;

		//Inform the Switcher of the change.
		if(!Switcher)
		{
			Switcher = GameObject.Find("CrossbowSwitcher").GetComponent("CrossbowSwitcher") as CrossbowSwitcher;
		}
		Switcher.SelectBow( val );

		//Hide all other bows.
		if(Bows == null)
		{
			BowStorage tempbs = GameObject.Find("Bows").GetComponent("BowStorage") as BowStorage;
			Bows = tempbs.GetBows();
		}	
		// Each bow has a renderer on the root and on its child meshes, so both levels are turned
		// off.
		for(int count = 0; count < Bows.Length; count++)
		{
			if(Bows[count].renderer)
			Bows[count].renderer.enabled = false; //Hide the object containing the animation scripts.
		
			Renderer[] rs = Bows[count].GetComponentsInChildren<Renderer>(); //Get the actual meshes (its children).
			for(int ctr = 0; ctr < rs.Length; ctr ++)
			{
				rs[ctr].enabled = false; //Hide all children.
			}

		}

		//Reveal the selected bow.
		Debug.Log("Bow " + Bows[val].name + " selected!");
		if(Bows[val].renderer)
			Bows[val].renderer.enabled = true;
		
		Renderer[] rend = Bows[val].GetComponentsInChildren<Renderer>(); //Get the actual meshes (its children).
		for(int count = 0; count < rend.Length; count ++)
		{
			rend[count].enabled = true; //Show all children.
		}
	}

	//Returns the index of the currently selected bow.
	public int GetCurrentBow()
	{
		return CurrentBow;
	}

	//Returns the GameObject of the current selected bow.
	public GameObject GetCurrentBowObject()
	{
		// CurrentBow must already index a valid bow.
		return Bows[ GetCurrentBow() ];
	}

	//Display the game save message.
	public void GameSavedShow()
	{
		if(!GSD)
		{
			GSD = GameSavedDisplay.GetComponent("GameSaveDisplay") as GameSaveDisplay;
		}
		GSD.ShowDisplay();
	}

	//Return the current player game time.
	public float GetClock()
	{
		return CLOCK;
	}

	//Set game time.
	public void SetClock(float time)
	{
		CLOCK = time;
	}

	//Unlock the bow in the given slot.
	public void UnlockBow( int slot )
	{
		Switcher.SetLockVal(slot, true);
	}

	//Fade up the level transition card.
	public void DisplayLevelTransition()
	{
		LTD.Trigger();
	}
	
	//Display the time correctly.
	void ConvertToTime( float time )
	{
		TimeDisplay.text = string.Empty;
		
		if(Mathf.FloorToInt( time / 60.0f / 60.0f) < 10)
		{
			TimeDisplay.text += "0";
		}
		
		TimeDisplay.text += Mathf.FloorToInt( time / 60.0f / 60.0f ).ToString();
		
		TimeDisplay.text += ":";
		
		if(Mathf.FloorToInt( time / 60.0f ) % 60 < 10)
		{
			TimeDisplay.text += "0";
		}
		
		TimeDisplay.text += (Mathf.FloorToInt( time / 60.0f ) % 60).ToString();
		
		TimeDisplay.text += ":";
		
		if(Mathf.FloorToInt( time % 60.0f ) < 10)
		{
			TimeDisplay.text += "0";
		}
		
		TimeDisplay.text += Mathf.FloorToInt( time % 60.0f ).ToString();
	}

	//Call this function to cue the death tint on the player's screen.
	public void FadeUpDeathTint()
	{
		//Toggle the death tint.
		(this.DeathTint.GetComponent("DeathTint") as DeathTint).Toggle();
	}

	//Sets and Returns the gulls killed.
	public int GetGullsKilled()
	{
		return GullsKilled;
	}
	public void SetGullsKilled(int g)
	{
		GullsKilled = g;
	}

}
