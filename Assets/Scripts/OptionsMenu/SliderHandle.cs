/*
 * Moves the handle sideways with horizontal mouse motion while the button is held on it. Each
 * frame it clamps x to MaxMove, and below to -MaxMove or to 0, so positions set from outside are
 * bounded too. The centre snap arms only after a drag carries the handle past SnapDistance. After
 * that, landing within SnapDistance pulls x to 0. Each new press disarms the snap.
 */
using UnityEngine;

public class SliderHandle : MonoBehaviour
{
	public bool InverseMovement = false;
	public bool CenterSnap = true;
	public float SnapDistance = 0.1f;
	public float MovementFactor = 1.0f;
	private bool DOWN = false;
	private bool SNAP = false;
	private bool NegMove = false;
	private float MaxMove = 1.0f;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 dest = transform.localPosition;
		
		if(DOWN)
		{
			if(Input.GetAxis("Mouse X") != 0.0f)
			{
				if(InverseMovement)
					dest.x -= Input.GetAxis("Mouse X")*MovementFactor;
				else
					dest.x += Input.GetAxis("Mouse X")*MovementFactor;
				
				if(Mathf.Abs(dest.x) > SnapDistance)
					SNAP = CenterSnap;
			}
		}

		if(dest.x > MaxMove)
			dest.x = MaxMove;
		if(NegMove && dest.x < -MaxMove)
			dest.x = -MaxMove;
		else if(!NegMove && dest.x < 0)
		    dest.x = 0;

		// With SnapDistance 0.1, a drag to 0.3 arms the snap, and moving back to 0.08 sets x to 0.
		if(SNAP)
		{
			if(Mathf.Abs(dest.x) <= SnapDistance)
			{
				dest.x = 0;
			}
		}
		
		
		transform.localPosition = dest;
	}
	void OnMouseDown()
	{
		DOWN = true;
		if(CenterSnap)
			SNAP = false;
	}
	void OnMouseUp()
	{
		DOWN = false;
	}
	public void SetMaxMove(float mm)
	{
		MaxMove = mm;
	}
	public void SetNegMove(bool nm)
	{
		NegMove = nm;
	}
}
