/*
 * Grants the GullKiller achievement once, when the HUD's gull kill count is exactly 1.
 * CheckIfDisabled runs 0.01 s after Start and turns the check on only if no gulls were killed
 * then, so a count already at 1 or more never grants it here.
 */
using UnityEngine;

public class GullKillerAchievement : MonoBehaviour {
	
	public GameObject GullKiller;
	
	private PlayerHUD hud;
	private bool NotGotten = true;
	
	private bool disabled = true;
	// Use this for initialization
	void Start () {
		hud = GameObject.Find("PlayerHUD").GetComponent("PlayerHUD") as PlayerHUD;
		
		Invoke("CheckIfDisabled", 0.01f);
	}
	
	// Update is called once per frame
	void Update () {
		if(!disabled && hud.GetGullsKilled() == 1 && NotGotten)
		{
			if(GullKiller)
			{
				AchievementsMain AchievementMainObj = GameObject.Find("AchievementSystem").GetComponent("AchievementsMain") as AchievementsMain;
				AchievementMainObj.AchievementGain(GullKiller);
			}
			
			NotGotten = false;
		}
	}
	
	void CheckIfDisabled()
	{
		if(hud.GetGullsKilled() < 1)
		{
			disabled = false;
		}
	}
}
