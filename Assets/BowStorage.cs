/*
 * Holds an array of bow objects set in the inspector and hands back that same array.
 */
using UnityEngine;

public class BowStorage : MonoBehaviour {
	
	public GameObject[] Bows;
	
	public GameObject[] GetBows()
	{
		return Bows;
	}
}
