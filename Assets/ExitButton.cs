/*
 * Quits the application when a mouse click on this object's collider is released.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {
	
	void OnMouseUp()
	{
		Application.Quit();
	}
}
