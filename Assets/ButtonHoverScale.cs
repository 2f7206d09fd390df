/*
 * Eases this object's local scale toward HoverScale while the mouse is over its collider, and back
 * to its scale at Start once the mouse leaves.
 */
using UnityEngine;

public class ButtonHoverScale : MonoBehaviour {
 
    public float ScaleSpeed = 2.0f;
    public Vector3 HoverScale;
	
	private Vector3 BaseScale;
	private Vector3 DestScale;
	
	void Start()
	{
		BaseScale = transform.localScale;
		DestScale = BaseScale;
	}
	
	void Update()
	{
		transform.localScale = Vector3.Lerp(transform.localScale, DestScale, Time.deltaTime*ScaleSpeed);
		
	}
	
	void OnMouseEnter()
	{
		DestScale = HoverScale;
	}
	
	void OnMouseExit()
	{
		DestScale = BaseScale;
	}
}
