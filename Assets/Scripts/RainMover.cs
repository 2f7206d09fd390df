using UnityEngine;
 
public class RainMover : MonoBehaviour
{
	public Transform target;
	//Have we been previously covered
	private bool covered = false;
	public Material rainConeMaterial;
	public Material rainWallMaterial;
	public Material rainDropMaterial;
	
	//How far ahead is the ray cast
	public float rainLead = 1.0f;
	
	public Collider[] coverColliders = new Collider[0];
	//Fading speed
	public float rainFadeSpeed = 1.0f;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector4 camPos = transform.position;
		// Updated every frame so the drop shader follows the camera.
		rainDropMaterial.SetVector("_CamPosition",camPos);
		target.LookAt(transform,Vector3.right);
		// The script expects to sit on a child of the camera.
		Transform camera = transform.parent;
		covered = false;
		// Cover is tested straight up from a point rainLead ahead of the camera; any hit counts.
		Vector3 pointer = camera.position + (camera.forward * rainLead);
		Ray testRay = new Ray(pointer, Vector3.up);
		RaycastHit testHit;
		foreach(Collider cov in coverColliders)
		{
			if(cov.Raycast(testRay,out testHit, float.PositiveInfinity))
			{
				covered = true;
			}
		}
		
		//Fade this to be covered
		Color fadeIn = rainConeMaterial.GetColor("_Color");
		float halt = 1.0f;
		
		if(covered)
			halt = 0.0f;
		// Moves a fraction speed*deltaTime of the gap each frame: the cone fades out under cover
		// and the wall fades in.
		fadeIn.a = Mathf.Lerp(fadeIn.a,halt, rainFadeSpeed * Time.deltaTime);
		rainConeMaterial.SetColor("_Color",fadeIn);
		
		fadeIn = rainWallMaterial.GetColor("_Color");
		halt = 0.0f;
		if(covered)
			halt = 1.0f;
		fadeIn.a = Mathf.Lerp(fadeIn.a,halt, rainFadeSpeed * Time.deltaTime);
		rainWallMaterial.SetColor("_Color",fadeIn);
		
	}
}
