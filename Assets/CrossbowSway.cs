/*
 * Bobs the held crossbow while there is vertical input. On Fire1 or Fire2 it snaps to
 * ShootPosition and plays the current bow's fire animation. Shooting or jumping stops the bob
 * until ShootingDelay seconds pass. Nothing runs while the HUD is paused.
 */
using UnityEngine;

public class CrossbowSway : MonoBehaviour {
	
	public float BobSpeed = 5.5f;
	public float BobAmount = 0.25f;
	public Vector3 ShootPosition;
	public float ShootingDelay = 2.5f;
	
	private Vector3 BasePos;
	private Vector3 DestPos;
	private float Timer = 0f;
	
	private bool Shooting = false;
	private bool Jumping = false;
	
	PlayerHUD HUDobj;
	BowStorage Bows;
	
	
	// Use this for initialization
	void Start () {
		HUDobj = GameObject.Find("PlayerHUD").GetComponent("PlayerHUD") as PlayerHUD;
		Bows = gameObject.GetComponent("BowStorage") as BowStorage;
		BasePos = transform.localPosition;
		DestPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(!HUDobj.GetPaused())
		{
			if(!Shooting && !Jumping)
			{
				if(Input.GetAxis("Vertical") > 0 || Input.GetAxis("Vertical") < 0)
				{
					// A new target is picked only once the last one is reached exactly, swapping
					// between above and below the base. With base 0 and BobAmount 0.25, it swings
					// between 0.25 and -0.25.
					if(transform.localPosition == DestPos)
					{
						if(DestPos.y > BasePos.y)
						{
							DestPos.y = BasePos.y-BobAmount;
						}else
						{
							DestPos.y = BasePos.y+BobAmount;
						}
					}
				}else if(Input.GetAxis("Vertical") == 0)
				{
					DestPos = BasePos;
				}
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, DestPos, Time.deltaTime*BobSpeed);
			}else
			{
				Timer += Time.deltaTime;
				if(Timer >= ShootingDelay)
				{
					Shooting = false;
					Jumping = false;
				}
			}
			
			if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2"))
			{
				// The bow is found by indexing the BowStorage array with the HUD's current bow
				// number, so that number must be a valid index.
				Bows.Bows[HUDobj.GetCurrentBow()].animation.Stop();
				Bows.Bows[HUDobj.GetCurrentBow()].animation.Play("fire");
				transform.localPosition = ShootPosition;
				Shooting = true;
				Timer = 0f;
			}
			
			if(Input.GetButtonDown("Jump"))
			{
				Jumping = true;
				Timer = 0f;
				DestPos = BasePos;
			}
		}
	}
}
