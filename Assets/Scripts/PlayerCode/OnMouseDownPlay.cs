using UnityEngine;

public class OnMouseDownPlay : MonoBehaviour
{
	// Animation speed of the bow.
	public float AnimationSpeed = 2.0f;
	public string AnimationName = "fire";
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2"))
		{
			animation.Stop(); //Stop the current animation, otherwise nothing will happen.
			// AnimationName must name a clip on this object; either fire button restarts it from
			// the beginning.
			animation[AnimationName].speed = AnimationSpeed; 
			animation.Play(); //Play the modified animation.
		}
	}
}
