/*
 * Converts the handle's local x into a value, x / HighEnd, negated when InvertValues is set;
 * SetValue does the reverse. Start gives the handle HighEnd as its limit, so output spans -1 to 1,
 * or 0 to 1 without negative movement.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{

	public GameObject Handle;
	public bool InvertValues = false;
	public float HighEnd = 1.0f;
	public bool NegativeMovement = true;


	// Use this for initialization
	void Start ()
	{
		(Handle.GetComponent("SliderHandle") as SliderHandle).SetMaxMove(HighEnd);
		(Handle.GetComponent("SliderHandle") as SliderHandle).SetNegMove(NegativeMovement);
	}

	public float OutPutValue()
	{
		float outVal = Handle.transform.localPosition.x/HighEnd;

		if(InvertValues)
		{	
			outVal *= -1;
		}

		return outVal;
	}
	public void SetValue(float val)
	{
		Vector3 newPos = Handle.transform.localPosition;
	
		if(InvertValues)
		{	
			val *= -1;
		}

		newPos.x = val*HighEnd;
		Handle.transform.localPosition = newPos;

	}

}
