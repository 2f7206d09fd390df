/*
 * On each click of this object, moves the linked resolution list forward when NextBtn is set and
 * backward otherwise.
 */
using UnityEngine;

public class ResolutionBtn : MonoBehaviour
{
	public GameObject ResOptionsObj;
	private ResolutionOptions ResOptionsScript;

	public bool NextBtn = false;

	void Start ()
	{
		ResOptionsScript = ResOptionsObj.GetComponent("ResolutionOptions") as ResolutionOptions;

	}

	void OnMouseDown()
	{
		if(NextBtn)
			ResOptionsScript.NextResolution();
		else
			ResOptionsScript.PrevResolution();
	}

}
