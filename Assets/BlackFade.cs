/*
 * Fades this renderer's shared material between opaque black and transparent. Start sets the first
 * colour and turns the collider off. Trip latches a fade to black and turns the collider back on;
 * until then Update fades toward transparent.
 */
using UnityEngine;

public class BlackFade : MonoBehaviour {
	
	private bool tripped;
	
	public float FadeSpeed = 2.0f;
	public bool StartBlack = true;
	
	private Color Vis = new Color (0, 0, 0, 1);
	private Color inVis = new Color (0, 0, 0, 0);
	// Use this for initialization
	void Start () {
		if(StartBlack)
		{
			renderer.sharedMaterial.color = Vis;
		}else
		{
			renderer.sharedMaterial.color = inVis;
		}
		gameObject.collider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(tripped)
		{
			// Each colour channel moves by at most deltaTime*FadeSpeed per frame, so alpha going
			// from 0 to 1 at FadeSpeed 2 takes about 0.5 s.
			renderer.sharedMaterial.color = Vector4.MoveTowards(renderer.sharedMaterial.color, Vis, Time.deltaTime*FadeSpeed);
		}else if(renderer.sharedMaterial.color != inVis)
		{
			renderer.sharedMaterial.color = Vector4.MoveTowards(renderer.sharedMaterial.color, inVis, Time.deltaTime*FadeSpeed);
		}
	}
	
	public void Trip()
	{
		tripped = true;
		gameObject.collider.enabled = true;
	}
}
