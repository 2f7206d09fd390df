/*
 * Editor gizmo that draws a one-unit line along the forward axis of each spot light here or below.
 */
using UnityEngine;

public class LightDirection:MonoBehaviour {
	
	void OnDrawGizmos()
	{
		Light[] lights = gameObject.GetComponentsInChildren<Light>();

		foreach(Light light in lights)
		{
			if(light.type == LightType.Spot)
				Gizmos.DrawLine(light.transform.position, light.transform.position + light.transform.forward);
		}
		
	}
}
