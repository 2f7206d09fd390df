/*
 * A collectible coin. When the Player-tagged object enters while the coin is active, it adds one
 * coin, shows and then fades the HUD count, hides and disables itself, writes the level and plays
 * a sound copy. Start looks up the HUD, counter and player by name or tag, so these objects must
 * exist.
 */
using UnityEngine;

public class CoinPickupScript : MonoBehaviour {

	public Vector3 RotationDirection;
	public float RotationSpeed = 3.0f;
	public bool RandomRotation = true;
	
	public GameObject CoinSound;
	
	public float DistanceFromPlayer = 10.0f;
	
	public bool PickupActive = true;
	
	private PlayerHUD HUDobj;
	private CoinCounterScript CoinCounterObj;
	private PlayerLevelSaver Saver;
	
	private GameObject PlayerObj;
	
	// Use this for initialization
	void Start () {
		if(RandomRotation)
		{
			// Each axis is drawn from 0.25 to 1, so every coin spins about its own positive
			// diagonal axis.
			RotationDirection = new Vector3(Random.Range(0.25f, 1.0f), Random.Range(0.25f, 1.0f), Random.Range(0.25f, 1.0f));
		}
		HUDobj = GameObject.Find("PlayerHUD").GetComponent("PlayerHUD") as PlayerHUD;
		CoinCounterObj = GameObject.Find("CoinCounter").GetComponent("CoinCounterScript") as CoinCounterScript;
		PlayerObj = GameObject.FindWithTag("Player");
		Saver = PlayerObj.GetComponent("PlayerLevelSaver") as PlayerLevelSaver;
	}
	
	void OnTriggerEnter(Collider CollObj)
	{
		if(CollObj.gameObject.tag == "Player")
		{
			if(PickupActive)
			{
				CoinCounterObj.AddCoins(1);
				HUDobj.CoinCountAppear();
				HUDobj.CoinCountFade();
				SetActivation(false);
				Saver.WriteLevel(true);
				
				if(CoinSound)
				{
					// The spawned sound copy is destroyed after the clip's length, which lets it
					// play to the end.
					Destroy(Instantiate(CoinSound, transform.position, Quaternion.identity), CoinSound.audio.clip.length);
					CoinSound.audio.Play();
				}
			}
		}
	}
	
	void FixedUpdate () {
		if(PickupActive)
		{
			if(Vector3.Distance(PlayerObj.transform.position, transform.position) <= DistanceFromPlayer)
			{
				// The rotation runs in FixedUpdate, so RotationSpeed is in degrees per physics
				// step, not per second, and it only runs within DistanceFromPlayer.
				transform.Rotate(RotationDirection, RotationSpeed);
			}
		}
	}
	
	public void SetActivation(bool state)
	{
		renderer.enabled = state;
		collider.enabled = state;
		PickupActive = state;
	}
	
	public bool GetActivity()
	{
		return PickupActive;
	}
}
