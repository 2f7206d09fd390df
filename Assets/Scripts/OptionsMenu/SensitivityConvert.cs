/*
 * Turns a slider's output into a mouse sensitivity by adding one, so a centred slider gives 1.
 * SetSens may run before Start, so it fetches the slider itself when needed.
 */
using UnityEngine;

public class SensitivityConvert : MonoBehaviour
{
	public GameObject SliderObject;
	private Slider SliderScript;

	private float Sensitivity = 1.0f;
	// Use this for initialization
	void Start ()
	{
		SliderScript = SliderObject.GetComponent("Slider") as Slider;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Sensitivity = SliderScript.OutPutValue() + 1.0f;
	}
	public float GetSens()
	{	
		return Sensitivity;
	}
	public void SetSens(float sens)
	{
		if(!SliderScript)
		{
			SliderScript = SliderObject.GetComponent("Slider") as Slider;
		}
		SliderScript.SetValue(sens - 1.0f);
		Sensitivity = sens;		
	}
}
