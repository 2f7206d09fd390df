/*
 * Fires projectiles from projectileOrigin on Fire1 and Fire2 with a cooldown. A shot sets Ready
 * false and Delay true, and Update counts Timer up to arrowDelay before re-arming. When TabUnLock
 * is on, Tab or backslash toggles arrowSwap, which switches the two fire slots between the
 * Lift/Freeze and Squash/Stretch pairs and retextures the reticles. finalArrow makes both buttons
 * fire ControlArrow instead. Input is ignored while PlayerHUD reports paused.
 */
using UnityEngine;

public class Launcher : MonoBehaviour {
	public static int CollecterCounter=0;
	public GameObject Arrow1;
	public GameObject Arrow2;
	public GameObject projectileOrigin;
	public GameObject LiftArrow;
	public GameObject FreezeArrow;
	public GameObject SquashArrow;
	public GameObject StretchArrow;
	public GameObject ControlArrow;
	public float arrowDelay;
	/// <summary>
	/// Lifetime in seconds for the start effect and ControlArrow copies.
	/// </summary>
	float time=5;
	public GameObject ArrowStartEffect;
	bool Ready=true;
	bool arrowSwap=true;
	public bool TabUnLock=false;
	public GameObject leftReticle;
	public GameObject rightReticle;
	public Texture LeftRed;
	public Texture LeftGreen;
	public Texture RightBlue;
	public Texture RightYellow;
	bool Delay=false;
	float startTime;
	float Timer;
	GameObject[] TotalCollectables;
	PlayerHUD HUDobj;
	public bool finalArrow;
	
	// Use this for initialization
	void Start () {

		HUDobj = GameObject.Find ("PlayerHUD").GetComponent ("PlayerHUD") as PlayerHUD;
		TotalCollectables = GameObject.FindGameObjectsWithTag ("collectable");
		startTime=Time.time;
		// The counter is static and outlives scene loads, so each Launcher start resets it.
		CollecterCounter=0;
		Screen.lockCursor = true;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if (TabUnLock){
			if (HUDobj.GetPaused()==false)
			
			{
		   if(Input.GetKeyDown (KeyCode.Tab) ){
				arrowSwap=!arrowSwap;
			}
			if (Input.GetKeyDown ("\\")){
				arrowSwap=!arrowSwap;
			}
			// The slots are rewritten every frame while TabUnLock is on, so inspector values for
			// Arrow1 and Arrow2 are overwritten. Since arrowSwap starts true, Fire1 gets LiftArrow
			// and Fire2 gets FreezeArrow.
			if (finalArrow==false){
				if(arrowSwap==false){
					leftReticle.renderer.material.mainTexture=LeftGreen;
					rightReticle.renderer.material.mainTexture=RightYellow;
					Arrow1=SquashArrow;
					Arrow2=StretchArrow;
				}
				if(arrowSwap==true){
					leftReticle.renderer.material.mainTexture=LeftRed;
					rightReticle.renderer.material.mainTexture=RightBlue;
					Arrow1=LiftArrow;
					Arrow2=FreezeArrow;
				}
			}
			}
		}
		if (Ready){
			if (HUDobj.GetPaused()==false){
			if (Input.GetButtonDown ("Fire1")) {
				if(finalArrow==true){
					// The return skips the rest of Update, so the cooldown timer does not advance
					// on this frame. Normal arrows are not given a lifetime here, only their start
					// effect.
					Destroy(Instantiate(ControlArrow, projectileOrigin.transform.position, transform.rotation), time);
					Delay=true;
					Ready=false;
					return;
				}else{
				Destroy(Instantiate(ArrowStartEffect, projectileOrigin.transform.position, transform.rotation), time);
				Instantiate(Arrow1, projectileOrigin.transform.position, transform.rotation);
				Delay=true;
				Ready=false;
				}
			}
			if (Input.GetButtonDown ("Fire2")) {
				if(finalArrow==true){
					Destroy(Instantiate(ControlArrow, projectileOrigin.transform.position, transform.rotation), time);
					Delay=true;
					Ready=false;
					return;
				}else{
				Destroy(Instantiate(ArrowStartEffect, projectileOrigin.transform.position, transform.rotation), time);
				Instantiate(Arrow2, projectileOrigin.transform.position, transform.rotation);
				Delay=true;
				Ready=false;
				}
			}
			}
		}
		if (Delay){
			Timer+=Time.deltaTime;
			// Timer restarts from 0 instead of keeping the overshoot. For example, with arrowDelay
			// 0.5 at 60 frames per second, the next shot is allowed after about 30 frames.
			if (Timer>=arrowDelay){
				Ready=true;
		Timer=0; Delay=false;}
		}
	}
}
