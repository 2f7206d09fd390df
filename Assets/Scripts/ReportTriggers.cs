/*
 * Relays trigger enter, exit and stay events on this collider to the target object's matching
 * handlers by message.
 */
using UnityEngine;

public class ReportTriggers : MonoBehaviour
{
	[SerializeField]
	private GameObject target;
	
	public void OnTriggerEnter(Collider c)
	{
		target.SendMessage("OnTriggerEnter", c);
	}

	public void OnTriggerExit(Collider c)
	{
		target.SendMessage("OnTriggerExit", c);
	}

	public void OnTriggerStay(Collider c)
	{
		target.SendMessage("OnTriggerStay", c);
	}
}
