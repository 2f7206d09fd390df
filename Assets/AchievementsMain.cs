using UnityEngine;
using System.Collections.Generic;

//Sits on the "AchievementSystem" object: shows each achievement the first time it is gained.
public class AchievementsMain : MonoBehaviour {
	
	private List<GameObject> Gained = new List<GameObject>();
	
	public void AchievementGain(GameObject Achievement)
	{
		if(Gained.Contains(Achievement))
		{
			return;
		}
		// Each achievement object is shown only once; later calls with the same object return
		// without changing anything.
		Gained.Add(Achievement);
		
		Achievement.active = true;
		foreach(Renderer r in Achievement.GetComponentsInChildren<Renderer>())
		{
			r.enabled = true;
		}
		Debug.Log("Achievement gained: " + Achievement.name + "!");
	}
}
