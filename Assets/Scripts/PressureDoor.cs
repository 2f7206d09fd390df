using UnityEngine;

//Sits on a door that a PressureTriggerFreeze (with beckOverride) opens by sending "DoorOpener".
public class PressureDoor : MonoBehaviour {
	
	void DoorOpener(){
		// Plays the default clip of this object's Animation component.
		animation.Play();
	}
}
