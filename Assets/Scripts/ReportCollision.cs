/*
 * Forwards each collision callback on this collider, with its Collision data, to the target object
 * by message.
 */
using UnityEngine;

public class ReportCollision : MonoBehaviour
{
	[SerializeField]
	private GameObject target;
	
	public void OnCollisionEnter(Collision c)
	{
		target.SendMessage("OnCollisionEnter", c);
	}

	public void OnCollisionStay(Collision c)
	{
		target.SendMessage("OnCollisionStay", c);
	}

	public void OnCollisionExit(Collision c)
	{
		target.SendMessage("OnCollisionExit", c);
	}
}
