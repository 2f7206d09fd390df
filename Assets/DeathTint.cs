/*
 * Sets the shared material's _TintColor at Start. Once Toggle is called, Update moves the tint
 * toward destColor by deltaTime*FadeSpeed each frame. Nothing here turns the fade back off.
 */
using UnityEngine;

public class DeathTint : MonoBehaviour {
	
	private bool FadeUp = false;
	
	public float FadeSpeed = 2.0f;
	private Color currentColor = new Color(255, 0, 0, 0);
	private Color destColor = new Color (255, 0, 0, 255);
	
	// Use this for initialization
	void Start () {
		renderer.sharedMaterial.SetColor("_TintColor", currentColor);
	}
	
	// Update is called once per frame
	void Update () {
		if(FadeUp)
		{
			currentColor = Vector4.MoveTowards(currentColor, destColor, Time.deltaTime*FadeSpeed);
			renderer.sharedMaterial.SetColor("_TintColor", currentColor);
		}
	}
	
	public void Toggle(){
		FadeUp = true;
	}
}
