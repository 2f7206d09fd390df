using UnityEngine;

//Marks the trigger volume that a frozen platform parents itself to (see FreezeTimerPlatformInteraction).
public class FreezeInteractionRelationship : MonoBehaviour {
}
