using UnityEngine;

/// <summary>
/// Kills the player on a hard hit or on entering a "Void" trigger, then reloads the current level a
/// second later. Hit damage is the other body's mass times half the relative speed: mass 30 hitting
/// at 10 gives 30 * 5 = 150, above the default 120. A hit with no rigidbody counts as mass 0 and
/// never kills.
/// </summary>
public class Damage : MonoBehaviour
{
	//Parameters required for every collision
	float velocity, mass, damage;
	//Blood and spawn for reset basically 
	public GameObject blood;
	public GameObject spawn;
	//DEath sound
	public GameObject DeathSound;
	
	//The damage threshold to die
	public float DamageThreshold = 120.0f;
	private float timer = 0.0f;

	//Timer for death
	private bool timerOn = false;
	
	PlayerHUD HUDobj;
	PlayerLevelSaver Saver;
	
	
	//Use this for initialization
	void Start ()
	{
		HUDobj = (PlayerHUD)GameObject.Find("PlayerHUD").GetComponent("PlayerHUD");
		Saver = (PlayerLevelSaver)GameObject.FindWithTag("Player").GetComponent("PlayerLevelSaver");
	}
	
	//Checks for Restart
	void Update()
	{
		//Timer to restart after death
		if(timerOn)
		{
			timer += Time.deltaTime;

			//If it has been one second reset the level and associated items
			if(timer >= 1.0f)
			{
				//Write restart
				Saver.WriteLevel(false);

				//restart
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
	
	//Check all collision
	void OnCollisionEnter(Collision collision)
	{
		//collect velocity from collision
		velocity = collision.relativeVelocity.magnitude/2;
		//Collect mass from collider rigidbody
		mass = collision.rigidbody ? collision.rigidbody.mass : 0;
		//damage
		damage = (mass * velocity);
		
		
		//Check for death
		if(damage > DamageThreshold && !timerOn)
		{
		    Destroy(Instantiate(DeathSound,transform.position,transform.rotation), 1.0f);
			DeathSound.audio.Play();
			
			
			// Starts the restart countdown and keeps later hits from replaying the death effects
			// before the reload.
			timerOn = true;
			HUDobj.RemoveCoins(2);
			HUDobj.CoinCountAppear();
			HUDobj.DisplayLevelTransition();
			HUDobj.FadeUpDeathTint();

			
			//We are dead we should retsart the level
		}
	}
	
	//Deaht by entering a trigger volume
	void OnTriggerEnter(Collider other)
	{
		//Check if it was a memeber of the trigger class
		if(other.gameObject.tag == "Void")
		{
			
			print("dead");
			//Check if it was dmaage bearing or respawns
			damage = 150.0f;
		}
		
		// The Void always sets 150, so it only kills while DamageThreshold stays below 150.
		if(damage > DamageThreshold && !timerOn)
		{
			
		    Destroy(Instantiate(DeathSound,transform.position,transform.rotation), 1.0f);
			DeathSound.audio.Play();
			
			HUDobj.RemoveCoins(2);
			HUDobj.CoinCountAppear();
			HUDobj.DisplayLevelTransition();
			HUDobj.FadeUpDeathTint();
			timerOn = true;
		}
	}
}
