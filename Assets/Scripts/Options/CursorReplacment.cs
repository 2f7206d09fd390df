/*
 * Draws CursorImage at the mouse position, scaled by CursorScale.
 */
using UnityEngine;

public class CursorReplacment : MonoBehaviour {
	
	public Texture2D CursorImage;
	public float CursorScale = 0.125f;
	
	void OnGUI(){
		if(CursorImage){
			Vector3 CursorRect = Input.mousePosition;
			// The y value is flipped because Input.mousePosition counts from the bottom of the
			// screen, while GUI rects count from the top.
			Rect Pos = new Rect(CursorRect.x, Screen.height - CursorRect.y, CursorImage.width * CursorScale, CursorImage.height * CursorScale);
			
			GUI.Label(Pos, CursorImage);
		}
	}
}
