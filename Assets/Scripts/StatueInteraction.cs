/*
 * Drives a shop statue's dialogue. While the player stands in its trigger and looks at its
 * lookVolume, it opens the HUD dialogue once, offers the upgrade through the purchase button until
 * it is bought, and plays the matching clip. PurchaseButton calls back PurchaseUpgrade or
 * TooExpensive, and leaving the trigger or pressing WindowClose ends the interaction.
 */
using UnityEngine;

//Would cause problems if two would ever be close to each other... so don't do that!
public class StatueInteraction : MonoBehaviour {

	private GameObject PlayerObj;
	private GameObject HUDObj;
	
	public AudioClip PreBuyClip;
	public AudioClip BuyClip;
	public AudioClip PostBuyClip;
	public AudioClip NotEnoughClip;
	
	private bool Interacting;
	
	private PlayerHUD hud;
	private PlayerLookStatue PlyerLooking;
	
	private bool Purchased;
	private bool Closed;
	public int UpgradeNumber;
	public int UpgradeCost = 1;
	public string StatueName = "Name";
	public string StatueText = "Hello world!";
	public Color NameColor = new Color(0,0,0,255);
	public Color TextColor = new Color(0,0,0,255);
	public Texture2D PictureDisplay;
	
	public GameObject lookVolume;
	
	// Use this for initialization
	void Start () {
		PlayerObj = GameObject.FindWithTag("Player");
		// The cost line is appended once here, so later replacements of StatueText drop it.
		StatueText = StatueText + ("\n Cost: " + UpgradeCost);
		HUDObj = GameObject.Find("PlayerHUD");
		
		hud = HUDObj.GetComponent(typeof(PlayerHUD)) as PlayerHUD;
		PlyerLooking = PlayerObj.GetComponent(typeof(PlayerLookStatue)) as PlayerLookStatue;
	}
	
	// Update is called once per frame
	void Update () {
		//If interacting, then stop doing so after pressing the close button
		if(Interacting == true && Input.GetButtonDown("WindowClose")){
			Interacting = false;
			// Closed stops OnTriggerStay from reopening the dialogue until the player leaves the
			// trigger.
			Closed = true;
			hud.PurchaseButtonHide();
		}
	}
	
	void OnTriggerStay(Collider CollObj){
		// Instance IDs are compared so that only a look at this statue's own lookVolume opens the
		// dialogue. Interacting keeps it from reopening on every physics step.
		if(CollObj.gameObject.tag == "Player" && PlyerLooking.GetLooking() == true && Closed == false &&
			PlyerLooking.GetStatue().GetInstanceID() == lookVolume.GetInstanceID() && Interacting == false)
				{
			Debug.Log("Interacting with God Statue!");
			Interacting = true;
			hud.DialogueBoxAppear(StatueName, StatueText, PictureDisplay,99, NameColor, TextColor);
			
			if(Purchased == false){
				if(PreBuyClip != null){
					audio.clip = PreBuyClip;
				}
				hud.CoinCountAppear();
				hud.PurchaseButtonAppear(UpgradeCost, this);
			}
			else if(PostBuyClip != null){
					audio.clip = PostBuyClip;
			}
			
			// If no new clip was chosen, the clip set by an earlier call plays again.
			if(audio.clip != null){audio.Play();}
			
			
			
		}
	}
	void OnTriggerExit(Collider CollObj){
		// Any collider leaving the trigger clears Closed, not only the player.
		Closed = false;
		if(CollObj.gameObject.tag == "Player" && Interacting){
			Debug.Log("No longer interacting with God Statue!");
			Interacting = false;
			
			hud.DialogueBoxHide();
			hud.CoinCountFade();
			hud.PurchaseButtonHide();
			
			if(Purchased){
				// Later visits show this text, and Purchased also skips the purchase button.
				StatueText = "You've already bought this...";
			}
		}
	}
	public void PurchaseUpgrade(){
		Purchased = true;
		hud.PurchaseButtonHide();
		Debug.Log("You purchased the " + gameObject.name + " upgrade!");
		
		StatueText = "Here you go!";
		
		hud.DialogueBoxAppear(StatueName, StatueText, PictureDisplay,10, NameColor, TextColor);
		hud.UnlockBow(UpgradeNumber);
		
		if(BuyClip != null){
			audio.clip = BuyClip;
		}
		if(audio.clip != null){
			audio.Play();
		}
	}
	
	public void TooExpensive(){
		Debug.Log("Not enough coin...");

		hud.DialogueBoxAppear(StatueName, "Not enough coin it seems...", PictureDisplay,99, NameColor, TextColor);
		
		if(NotEnoughClip != null){
			audio.clip = NotEnoughClip;
		}
		if(audio.clip != null){audio.Play();}
	}
}
