/*
 * Each frame casts a ray from the centre of the camera's view, up to Distance units, and records
 * whether the first thing hit is tagged Statue. Other scripts poll GetLooking and GetStatue for
 * the result.
 */
using UnityEngine;

public class PlayerLookStatue : MonoBehaviour {
	
	private bool StatueLook;
	private Camera PrimaryCamera;
	private GameObject CurrentStatue;
	
	public float Distance = 2;
	public bool DrawViewLine = true;
	
	void Start () {
		PrimaryCamera = Camera.mainCamera;
	}
	void Update () {
		RaycastHit VisRay;
		Ray MouseView = PrimaryCamera.ScreenPointToRay(new Vector3(PrimaryCamera.pixelWidth/2, PrimaryCamera.pixelHeight/2,10));
		
		if(Physics.Raycast(MouseView.origin, MouseView.direction, out VisRay, Distance)){
			if(VisRay.collider.gameObject.tag == "Statue"){
				CurrentStatue = VisRay.collider.gameObject;
				if(DrawViewLine == true){
					Debug.DrawLine(gameObject.transform.position, VisRay.point, Color.red);
				}
				if(StatueLook == false){
					StatueLook = true;
				}
			}
			else{
				// Hitting anything else clears the flag, but CurrentStatue keeps the last statue
				// seen.
				StatueLook = false;
			}
		}
		else if(StatueLook == true){
			StatueLook = false;
		}
	}
	public bool GetLooking(){
		return StatueLook;
	}
	
	public GameObject GetStatue(){
		return CurrentStatue;
	}
}
