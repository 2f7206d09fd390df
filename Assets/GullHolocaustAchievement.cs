/*
 * Grants the GullHalo achievement once, when the HUD's gull kill count is exactly 5.
 * CheckIfDisabled runs 0.01 s after Start and turns the check on only if the count is under 5
 * then, so a count already at 5 or more never grants it here.
 */
using UnityEngine;

public class GullHolocaustAchievement : MonoBehaviour {
	
	public GameObject GullHalo;
	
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
		if(!disabled && hud.GetGullsKilled() == 5 && NotGotten)
		{
			if(GullHalo)
			{
				AchievementsMain AchievementMainObj = GameObject.Find("AchievementSystem").GetComponent("AchievementsMain") as AchievementsMain;
				AchievementMainObj.AchievementGain(GullHalo);
			}
			
			NotGotten = false;
		}
	}
	
	void CheckIfDisabled()
	{
		if(hud.GetGullsKilled() < 5)
		{
			disabled = false;
		}
	}
}
