using UnityEngine;

public class DestroyMinotaur : MonoBehaviour {
    public GameObject Minotaur;
    public GameObject Sequence;
    public GameObject BoxCannon;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The player entering removes the minotaur, its sequence and the box cannon together.
		if(other.gameObject.tag == "Player")
		{
            Destroy(Sequence.gameObject);
            Destroy(BoxCannon.gameObject);
			Destroy(Minotaur.gameObject);

		}
	}
}
