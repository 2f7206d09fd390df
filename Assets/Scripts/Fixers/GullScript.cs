/*
 * Moves the object along DestNodes in order, sliding toward the current node and turning toward a
 * look point that trails behind it, and plays its audio at a random pitch every five seconds.
 * Within PathSmoothing of a node it moves on to the next one, and at the end of the list it either
 * destroys itself or loops back to the first node. An arrow arriving through either the trigger or
 * the collision handler counts a kill on the HUD, awards coins and saves the level. It then hands
 * the body to physics and destroys it TimeOut seconds later.
 */
using UnityEngine;

public class GullScript : MonoBehaviour {
	
	// NOTE: THIS SCRIPT DOES NOT MOVE THE NODES FOR YOU!
	
	public Transform[] DestNodes;
	public float FlyingSpeed = 2f;
	public float TimeOut = 10f;
	public float PathSmoothing = 4f;
	public bool KillOnPathEnd = true;
	
	private int currentDest;
	private Vector3 lookPos;
	/// <summary>
	/// False once the gull is shot; it switches Update from flying to the removal countdown and
	/// keeps the kill reward from being paid twice.
	/// </summary>
	private bool FLYING = true;
	
	private float Timer = 0;
	
	private float ScreechTime = 5f;
	private float sTimer = 0;
	
	// Use this for initialization
	void Start () {
		// Starting the look point at the first node stops the first LookAt from aiming at the
		// world origin.
		lookPos = DestNodes[currentDest].position;
	}
	
	// Update is called once per frame
	void Update () {
		if(FLYING){
			
			sTimer += Time.deltaTime;
			
			if(sTimer > ScreechTime){
				gameObject.audio.pitch = Random.Range(0.8f,1.2f);
				gameObject.audio.Play();
				sTimer = 0;
			}
			
			transform.position = Vector3.MoveTowards(transform.position, DestNodes[currentDest].position, Time.deltaTime * FlyingSpeed);
			// The look point lags the target at half the flying speed, so the gull turns gradually
			// after switching nodes instead of snapping.
			lookPos = Vector3.Lerp(lookPos, DestNodes[currentDest].position, Time.deltaTime * (FlyingSpeed/2));
			
			// A distance threshold, so with the default 4 the gull retargets once it is within 4
			// units, cutting corners rather than touching each node.
			if((Vector3.Distance(transform.position, DestNodes[currentDest].position)) <= PathSmoothing){
				currentDest++;
				
				//End of path reached
				if(currentDest >= DestNodes.Length){
					//Destroy on path end
					if(KillOnPathEnd){
						Destroy(gameObject);
					}
					else{
						currentDest = 0;
					}
				}
			}
			
			transform.LookAt(lookPos);
		}
		else{
			Timer += Time.deltaTime;
			if(Timer >= TimeOut){
				Destroy(gameObject);
			}
		}
		
	}
	
	void OnTriggerEnter(Collider CollObj){
		if(CollObj.collider.gameObject.tag == "Arrow"){
			
			if(FLYING){
				PlayerHUD HudScript = (PlayerHUD)GameObject.Find("PlayerHUD").GetComponent("PlayerHUD");
				
				int gKills = HudScript.GetGullsKilled();
				gKills++;
				HudScript.SetGullsKilled(gKills);
				
				Debug.Log("Killed a gull! " + (gKills*10) + " points to Gryffindor!!");
				((CoinCounterScript) GameObject.Find("CoinCounter").GetComponent("CoinCounterScript")).AddCoins(gKills*10);
				HudScript.CoinCountAppear();
				HudScript.CoinCountFade();
				
				((PlayerLevelSaver) GameObject.FindWithTag("Player").GetComponent("PlayerLevelSaver")).WriteLevel(true);
			}
			
			FLYING = false;
			animation.Stop();
			// Leaving kinematic mode lets physics drop the body while Update counts toward
			// TimeOut.
			rigidbody.isKinematic = false;
		}
	}
	void OnCollisionEnter(Collision CollObj){
		if(CollObj.collider.gameObject.tag == "Arrow"){
			if(FLYING){
				PlayerHUD HudScript = (PlayerHUD)GameObject.Find("PlayerHUD").GetComponent("PlayerHUD");
				
				int gKills = HudScript.GetGullsKilled();
				gKills++;
				HudScript.SetGullsKilled(gKills);
				
				Debug.Log("Killed a gull! Ten points to Gryffindor!!");
				((CoinCounterScript) GameObject.Find("CoinCounter").GetComponent("CoinCounterScript")).AddCoins(gKills*10);
				HudScript.CoinCountAppear();
				HudScript.CoinCountFade();
				
				((PlayerLevelSaver) GameObject.FindWithTag("Player").GetComponent("PlayerLevelSaver")).WriteLevel(true);
			}
			
			FLYING = false;
			animation.Stop();
			rigidbody.isKinematic = false;
		}
	}
}
