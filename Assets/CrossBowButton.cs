/*
 * A bow-select button in the pause menu. While the HUD is paused, Update casts a ray from GUIcam
 * through the mouse and tracks entering and leaving in OVER. An unlocked button grows on hover,
 * and Fire1 tells both the switcher and the HUD to select BowNumber. Unlock and Lock turn the lock
 * overlay on and off.
 */
using UnityEngine;

public class CrossBowButton : MonoBehaviour {
	
	public GameObject BowDisplay;
	public int BowNumber;
	public Vector3 HoverScale = new Vector3(1.125f, 1.125f, 1.125f);
	public GameObject LockGroup;
	
	private Vector3 BaseScale;
	private PlayerHUD HUDobj;
	private CrossbowSwitcher Switcher;
	
	private bool Unlocked = false;
	private bool OVER = false;
	
	private GameObject guiCam;
	
	// Use this for initialization
	void Start () {
		BaseScale = transform.localScale;
		HUDobj = GameObject.Find("PlayerHUD").GetComponent("PlayerHUD") as PlayerHUD;
		Switcher = GameObject.Find("CrossbowSwitcher").GetComponent("CrossbowSwitcher") as CrossbowSwitcher;
		guiCam = GameObject.Find("GUIcam");
	}
	
	// Update is called once per frame
	void Update () {
		if(HUDobj.GetPaused())
		{
			Ray Ray = guiCam.camera.ScreenPointToRay(Input.mousePosition);
			// The ray is tested against the collider's axis-aligned bounds box, not against the
			// collider shape.
			if(collider.bounds.IntersectRay(Ray))
			{
				if(!OVER)
				{
					OVER = true;
					Debug.Log("OVER");
					if(Unlocked)
					{
						transform.localScale = HoverScale;	
					}
				}   
			}else
			{
				if(OVER)
				{
					OVER = false;
					Debug.Log("EXITTING");
					if(Unlocked)
					{
						transform.localScale = BaseScale;	
					}
				}
			}
			
		    // Selection needs all three: the pointer over the button, a fresh Fire1 press and an
		    // unlocked bow.
		    if(OVER && Input.GetButtonDown("Fire1") && Unlocked)
			{
				Switcher.SelectBow(BowNumber);
				HUDobj.SetCurrentBow(BowNumber);
			}
		}
	}
	
	public void Unlock()
	{
		// Every child of LockGroup except BowDisplay is treated as lock overlay, so each of them
		// needs a renderer.
		foreach (Transform child in LockGroup.transform)
		{
			if(child.gameObject != BowDisplay)
			{
				child.renderer.enabled = false;
			}
		}
		Unlocked = true;
	}
	
	public void Lock()
	{
		foreach (Transform child in LockGroup.transform)
		{
			if(child.gameObject != BowDisplay)
			{
				child.renderer.enabled = true;
			}
		}
		Unlocked = false;
	}
}
