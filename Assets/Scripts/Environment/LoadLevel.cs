using UnityEngine;

public class LoadLevel : MonoBehaviour
{
	//This script is used to load a target level on obj collision
	//The dimensions of the water and the placement of this trigger
	//trigger will define exact loading
	public int levelID;
    void OnTriggerEnter(Collider c)
    {
        // Only an object tagged Player starts the load; other colliders are ignored.
        if (c.tag == "Player")
        {
            Application.LoadLevel(levelID);
        }
    }
}
