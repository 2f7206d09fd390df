/*
 * Each frame reads the slider as a volume of output plus one. It applies that to the global
 * listener, or to the audio source of the Music-tagged object found at Start. SetVolume only moves
 * the slider, so GetVolume reports the new value after the next Update.
 */
using UnityEngine;

public class VolumeOptions : MonoBehaviour
{
	public GameObject SliderObject;
	private Slider SliderScript;

	public bool OverallVolume = true;
	GameObject musicObj;

	private float VOLUME = 1.0f;

	// Use this for initialization
	void Start ()
	{
		SliderScript = SliderObject.GetComponent("Slider") as Slider;
		if(!OverallVolume)
		{
			musicObj = GameObject.FindWithTag("Music");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		VOLUME = SliderScript.OutPutValue() + 1.0f;

		if(OverallVolume)
		{
			AudioListener.volume = VOLUME;
		}
		else
		{
			if(musicObj)
			{
				musicObj.audio.volume = VOLUME;
			}
		}
		
	}
	public float GetVolume()
	{
		return VOLUME;
	}
	public void SetVolume(float vol)
	{
		// Fetched here because SetVolume can be called before this Start has run.
		if(!SliderScript)
		{
			SliderScript = SliderObject.GetComponent("Slider") as Slider;
		}
		SliderScript.SetValue(vol - 1.0f);
	}
}
