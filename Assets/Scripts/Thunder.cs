/*
 * At random intervals, flashes a light and brightens the sky tint, then plays a random thunder
 * clip before fading back, while Update keeps easing the tint toward its original color.
 */
using UnityEngine;
using System.Collections;

public class Thunder : MonoBehaviour
{
	public Light lightningLight;
	public Material skyMaterial;
	public Color originalColor;
	public AudioSource[] lightningAudio = new AudioSource[0];
	
	public Vector2 interval;
	public Vector2 intensity;
	public Vector2 speed;
	public Vector2 doubleRange;
	
	private float timer = 1.0f;

	void Start ()
	{
		skyMaterial.SetColor("_Tint", originalColor);
		SetTimer();
	}
	
	
	private void SetTimer() {
		// timer holds an absolute time to fire at, not a countdown.
		timer = Time.time + Random.Range(interval.x, interval.y);
	}
	
	
	void Update ()
	{
		if(timer < Time.time) {
			// About 70% of strikes are single, the rest double.
			if(Random.value < 0.7f) {
				StartCoroutine(ThunderStrike());
			} else {
				StartCoroutine(ThunderStrikeDouble());
			}
			SetTimer();
		}
		skyMaterial.SetColor("_Tint", Color.Lerp(skyMaterial.GetColor("_Tint"), originalColor, Time.deltaTime));
	}
	
	
	IEnumerator ThunderStrike ()
	{
		lightningLight.enabled = true;
		lightningLight.intensity = 0.0f;
		float _speed = Random.Range(speed.x, speed.y);
		float time = _speed;
		float _intensity = Random.Range(intensity.x, intensity.y);
		while(time > 0.0f) {
			// percent climbs from 0 toward 1 as time runs down, so each frame closes a larger
			// share of the remaining gap.
			float percent = (1 - (time / _speed));
			lightningLight.intensity = Mathf.Lerp(lightningLight.intensity, _intensity, percent);
			skyMaterial.SetColor("_Tint", Color.Lerp(skyMaterial.GetColor("_Tint"), Color.white, percent));
			time -= Time.deltaTime;
			yield return null;
		}
		lightningAudio[Mathf.FloorToInt(Random.value * lightningAudio.Length)].Play();
		// The fade-out lasts twice as long as the flash-in.
		_speed *= 2;
		time = _speed;
		while(time > 0.0f) {
			float percent = (1 - (time / _speed));
			lightningLight.intensity = Mathf.Lerp(lightningLight.intensity, 0.0f, percent);
			skyMaterial.SetColor("_Tint", Color.Lerp(skyMaterial.GetColor("_Tint"), originalColor, percent));
			time -= Time.deltaTime;
			yield return null;
		}
		lightningLight.enabled = false;
	}
	
	IEnumerator ThunderStrikeDouble ()
	{	
		StartCoroutine(ThunderStrike());
		// The second flash starts after a random gap, possibly while the first is still running.
		yield return new WaitForSeconds(Random.Range(doubleRange.x, doubleRange.y));
		StartCoroutine(ThunderStrike());
	}
}
