using UnityEngine;

public class RandomRadialRotation : MonoBehaviour
{
	//Transforms needed
	private Transform rotOrigin;
	public Transform centerPoint;
	public Transform upPoint;
	
	//Points that the rotation is based around
	private Vector3 rotAxisPoint;
	
	//Whether to respond to parent movements
	public bool orbitParent;
	public bool alwaysUp;

	//Delt of rotation
	private float rotationAngle;
	public float rotSpeed;
	
	//Distance need intialy	
	private float initialDistance; 
	
	//Rate that the player return to necesary radial distance
	public float catchSpeed;
	
	//Use this for initialization
	void Start ()
	{
		//Decide to base the center point off player parent or center
		if(orbitParent)// if player child
		{
			//Take player parent for origin if you are a child
			rotOrigin = transform.parent;
		}
		else
		{
			rotOrigin = centerPoint;
		}
		
		//Decide to base the up point off of always up or closest object
		if(alwaysUp)
		{
			//Get the rotation axis
			rotAxisPoint = new Vector3(rotOrigin.position.x, rotOrigin.position.y + 1.0f, rotOrigin.position.z);
		}
		else
		{
			rotAxisPoint = upPoint.position;
		}
		
		//Distance it starts out 
		Vector3 originOffset = rotOrigin.position - transform.position;
		// Measured once; later drift outward is pulled back toward this radius.
		initialDistance = originOffset.magnitude;
	}
	
	//This function is for child player transform and will try to rotate around the parent
	void Update ()
	{
		//Get the distance relative to radial bounds degree you want to turn
		rotationAngle = Time.deltaTime * rotSpeed;
		//This is the transform of where the turning point is
		//Get the speific center everyframe if you are parent
		//otherwise keep it at cenerpoint object
		
		//Keep track of rotation axis
		switch(alwaysUp )
		{
		case(false):
			rotAxisPoint = upPoint.position;
			break;
		default:
			break;
		}
		//Put all the point coords into their own vectors
		//The origin of where to actually be rotating around
		Vector3 origin = new Vector3(rotOrigin.position.x, rotOrigin.position.y,
			rotOrigin.position.z);
		//The point that will dictate the axis of up
		Vector3 up = rotAxisPoint;
		//The player position
		Vector3 player = new Vector3(transform.position.x, transform.position.y,
			transform.position.z);

		///SPATIAL SUBTRACTGIO OF THE THREE POINTS
		//Subtract player origin coords
		Vector3 minPlay = player - origin;

		//Give vector up
		Vector3 nVect;
		
		///NORMALIZING THE UP POINT
		//Subtract dist((up))
		Vector3 subD = up - origin;
		// upPoint must differ from the origin, otherwise this length is zero and the division
		// gives NaN.
		float upLength = Mathf.Sqrt(Mathf.Pow(subD.x,2) + Mathf.Pow(subD.y,2) +
			Mathf.Pow(subD.z,2));
		//origin newY after normalize
		Vector3 nUp = new Vector3(subD.x/upLength,subD.y/upLength
			,subD.z/upLength);
		
		//ROTATION ONTO THE AXIS
		//Trig 
		float cosAngle = Mathf.Cos(rotationAngle);
		float oneMinusCos = (1 - (Mathf.Cos(rotationAngle)));
		float sinAngle = Mathf.Sin(rotationAngle);

		float x = nUp.x;
		float y = nUp.y;
		float z = nUp.z;
		
		//Roation Matrix stuff
		//Top columns
		float topCol1 = (oneMinusCos * Mathf.Pow(x,2)) + cosAngle;
		float topCol2 = (oneMinusCos * x * y) - (sinAngle * z);
		float topCol3 = (oneMinusCos * x * z) + (sinAngle * y);
		
		//Second column
		float midCol1 = (oneMinusCos * x * y) + (sinAngle * z);
		float midCol2 = (oneMinusCos * Mathf.Pow(y,2)) + cosAngle;
		float midCol3 = (oneMinusCos * y * z) - (sinAngle * x);
		
		//Third column
		float thirdCol1 = (oneMinusCos * x * z) - (sinAngle * y);
		float thirdCol2 = (oneMinusCos * y * z) + (sinAngle * x); 
		float thirdCol3 = (oneMinusCos * Mathf.Pow(z,2)) + cosAngle;
		
		//Rotate the whole world around the player coords
		nVect.x = (topCol1 * minPlay.x) + (topCol2 * minPlay.y) + (topCol3 * minPlay.z);
		nVect.y = (midCol1 * minPlay.x) + (midCol2 * minPlay.y) + (midCol3 * minPlay.z);
		nVect.z = (thirdCol1 * minPlay.x) + (thirdCol2 * minPlay.y) + (thirdCol3 * minPlay.z);
		
		//Un normalize
		Vector3 newDest = nVect + origin;
		//Move the player dest
		transform.position = newDest;
		
		//Check the current distance against original necessary height distance and
		//rate that the player is returned to original 'plane'
		Vector3 lostDistance = rotOrigin.position - transform.position;
		float currDist = lostDistance.magnitude;
		//If the players distance to the point is greater than the original
		if(currDist > initialDistance)
		{
			//Lerp to the original points distance  (rotation origin)
			transform.position = Vector3.Lerp(transform.position,rotOrigin.position,
				Time.deltaTime * catchSpeed);
		}
		
	}
}
