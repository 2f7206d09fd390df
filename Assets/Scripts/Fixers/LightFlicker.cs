using UnityEngine;

public class LightFlicker : MonoBehaviour {
	
	public float FlickerAmount = 0.25f;					//Flicker's closeness to default intensity
	public float FlickerSpeed  = 0.05f;					//"Wind"-of-the-flicker's speed
	
	private float DestInt = 0;							//Destination intensity
	private float Timer = 0;							//Timer for Intensity-Selection
	private float InitInt = 0;
	
	// Use this for initialization
	void Start () {
		InitInt = light.intensity;						//Initial intensity - callibration
		// Targets are picked around the starting intensity, within plus or minus FlickerAmount.
		DestInt = Random.Range(InitInt-FlickerAmount, InitInt+FlickerAmount);	//Random intensity

	}
	
	// Update is called once per frame
	void Update () {
		// Each frame moves only a small fraction of the way toward the target.
		light.intensity = Mathf.Lerp(light.intensity, DestInt, Time.deltaTime*FlickerSpeed);	//Lerp between values
		Timer += Time.deltaTime;										//Timer for new float
		
		// A new target is picked every 1/FlickerSpeed seconds. The default 0.05 gives one every 20
		// seconds.
		if(Timer >= 1/FlickerSpeed){
			DestInt = Random.Range(InitInt-FlickerAmount, InitInt+FlickerAmount);	//Generates new destination float
			Timer = 0;														//Resets timer
		}
	}
}
