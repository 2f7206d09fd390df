using UnityEngine;

//Sits on the player's camera: FreezeTimer and FreezeTimerPlatformInteraction broadcast "CamShake"
//to the player when something heavy lands close by.
public class CameraShake : MonoBehaviour
{
	/// <summary>
	/// Seconds one trigger lasts; a new trigger while shaking restarts the full time.
	/// </summary>
	public float ShakeTime = 0.5f;
	public float ShakeAmount = 0.1f;

	private float Timer = 0.0f;
	private Vector3 BasePos;

	void Update ()
	{
		if(Timer > 0.0f)
		{
			Timer -= Time.deltaTime;
			if(Timer > 0.0f)
			{
				transform.localPosition = BasePos + Random.insideUnitSphere*ShakeAmount;
			}
			else
			{
				transform.localPosition = BasePos; //Put the camera back.
			}
		}
	}

	public void CamShake()
	{
		// Capture the rest position only when not already shaking, so a mid-shake trigger never
		// saves a jittered offset.
		if(Timer <= 0.0f)
		{
			BasePos = transform.localPosition;
		}
		Timer = ShakeTime;
	}
}
