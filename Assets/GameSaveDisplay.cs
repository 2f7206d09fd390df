/*
 * Slides a save indicator from EndPos to its starting position for TimeShown seconds after
 * ShowDisplay, and then back out. The icon spins every frame, and Start places the indicator at
 * EndPos.
 */
using UnityEngine;

public class GameSaveDisplay : MonoBehaviour {
	
	public Vector3 EndPos;
	public float Speed = 4.5f;
	public float TimeShown = 1.5f;
	public float SpinSpeed = 2.0f;
	public GameObject iconCard;
	
	private bool Visible = false;
	
	private float Timer = 0f;
	
	private Vector3 BasePos;
	// Use this for initialization
	void Start () {
		BasePos = transform.localPosition;
		transform.localPosition = EndPos;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns a fixed SpinSpeed degrees per frame, so the spin rate follows the frame rate.
		iconCard.transform.Rotate(Vector3.up, SpinSpeed);
		// Once Timer reaches TimeShown, the else branch clears Visible, and the display slides
		// back out.
		if(Timer < TimeShown  && Visible)
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, BasePos, Time.deltaTime*Speed);
		}else
		{
			if(Visible)
			{
				Timer = 0f;
				Visible = false;
			}
			transform.localPosition = Vector3.Lerp(transform.localPosition, EndPos, Time.deltaTime*Speed);
		}
		
		if(Timer < TimeShown){
			Timer += Time.deltaTime;
		}
	}
	
	public void ShowDisplay()
	{
		Timer = 0f;
		Visible = true;
	}
}
