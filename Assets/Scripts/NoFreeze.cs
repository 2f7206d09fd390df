/*
 * Drives an object's scale and shader from its tag. "Squashed" and "Stretched" ease the scale
 * toward targets precomputed in Start and ramp _Squashed or _Stretched up on swapped-in shaders.
 * "Normal" eases back to the starting scale and fades those values down. With testForce on,
 * "Normal" instead installs one of two force shaders and feeds them a growing rotation angle.
 * Every frame it also sends the renderer's bounds center and radius to the material. It clears
 * isKinematic whenever it is set, so the rigidbody never stays kinematic into a later frame.
 */
using UnityEngine;

public class NoFreeze : MonoBehaviour {
	Vector3 normScale;
	Vector3 sqScale;
	Vector3 strScale;
	public float scaleRate=0.1f;
	public bool testForce=false;
	float squashLerp;
	float stretchLerp;
	bool colorSwapped=false;
	public Shader squashShader;
	public Shader stretchShader;
	public Shader forceShader;
	public Shader forceShader2;
	public bool forceShaderType;
	public Color squashColor;
	public Color stretchColor;
	public Color forceColor;
	public Color forceColor2;
	float testRot;
	bool testRotBreak=false;

	
	
	// Use this for initialization
	void Start () {
		// The targets come from the starting scale only. For a start of (1,1,1), sqScale is
		// (2,0.25,2) and strScale is (0.5,3,0.5).
		normScale=transform.localScale;
		sqScale=transform.localScale+new Vector3((transform.localScale.x*2)-1,(transform.localScale.y/4)-1,(transform.localScale.z*2)-1);
		strScale=transform.localScale+new Vector3((transform.localScale.x/2)-1,(transform.localScale.y*3)-1,(transform.localScale.z/2)-1);
	}
	
	// Update is called once per frame
	void Update () {
		Vector4 objWorldPosition = renderer.bounds.center;
		float objRadius = renderer.bounds.extents.magnitude;

		renderer.material.SetVector("_ObjWorldPosition", objWorldPosition);
		renderer.material.SetFloat("_ObjRadius", objRadius);
		
		// testRot counts seconds since start and is sent as _RotationAngle once a force shader is
		// active.
		testRot+=Time.deltaTime;
		if (rigidbody.isKinematic){
			rigidbody.isKinematic=false;
		}
		if (gameObject.tag=="Normal" && transform.localScale != normScale){
		   // Lerp by a fixed fraction closes scaleRate of the remaining gap each frame, so the
		   // speed depends on frame rate. With 0.1, a gap of 1 shrinks to about 0.35 after 10
		   // frames. The != test uses Vector3's approximate equality, so easing stops once the
		   // scale is close enough.
		   transform.localScale = Vector3.Lerp(transform.localScale, normScale, scaleRate);
				if (testForce==false){
					// Fading stops just under 0.01 without snapping to zero.
					if (squashLerp>=0.01){		//Simple Check to see if square/stretch shaders need see if interpolation is necessary
					squashLerp=Mathf.Lerp(squashLerp, 0f, scaleRate);
					renderer.material.SetFloat("_Squashed", squashLerp);
					if (colorSwapped==false){		//when returning to 0, the color needs to be swapped to blue, otherwise it will show up as orange
						renderer.material.SetColor("_FrozenColor",stretchColor);
							colorSwapped=true;
						}
				}
					if(stretchLerp>=0.01){
					stretchLerp=Mathf.Lerp(stretchLerp, 0f, scaleRate);
					renderer.material.SetFloat("_Stretched", stretchLerp);
						if(colorSwapped==false){
							renderer.material.SetColor("_FrozenColor",squashColor);
							colorSwapped=true;
						}
					}
				}else{
					if (forceShaderType==true){
						if (renderer.material.shader != forceShader){	//forceShaderType checks which direction you are applying the force. There is a left and right push.
							renderer.material.shader = forceShader;
							// _UpPosition is 10 units above the bounds center here and 10 units
							// along x for forceShader2. It is captured only at the moment of the
							// shader switch.
							Vector4 upPosition=renderer.bounds.center;
							upPosition.y+=10;
							renderer.material.SetVector("_UpPosition",upPosition);
							testRotBreak=true;
							renderer.material.SetColor("_FrozenColor", forceColor);
						}
					}else{
						if (renderer.material.shader != forceShader2){
							renderer.material.shader = forceShader2;
							Vector4 upPosition=renderer.bounds.center;
							upPosition.x+=10;
							renderer.material.SetVector("_UpPosition",upPosition);
							testRotBreak=true;
							renderer.material.SetColor("_FrozenColor", forceColor2);
						}
					
					}
					// In force mode only _Squashed fades, and with a looser 0.1 threshold.
					if (squashLerp>=0.1){
						squashLerp=Mathf.Lerp(squashLerp, 0f, scaleRate);
						renderer.material.SetFloat("_Squashed", squashLerp);
					}
				}
		}
		else if (gameObject.tag=="Squashed" && transform.localScale !=sqScale){
			transform.localScale = Vector3.Lerp(transform.localScale, sqScale, scaleRate);
			// The shader swap happens once per entry into this state, and it re-arms colorSwapped
			// so the next return to "Normal" sets a color once.
			if (renderer.material.shader != squashShader){
				renderer.material.shader=squashShader;
				renderer.material.SetColor("_FrozenColor",squashColor);
				colorSwapped=false;
			}
			// This ramps toward 1 only while the scale has not yet reached sqScale, so it stops
			// short of 1 whenever the scale arrives first.
			squashLerp=Mathf.Lerp(squashLerp, 1f, scaleRate);
			renderer.material.SetFloat("_Squashed", squashLerp);
		}
		else if (gameObject.tag=="Stretched"&& transform.localScale !=strScale){
			transform.localScale = Vector3.Lerp(transform.localScale, strScale, scaleRate);
			if (renderer.material.shader != stretchShader){
				renderer.material.shader=stretchShader;
				renderer.material.SetColor("_FrozenColor",stretchColor);
				colorSwapped=false;
			}
			stretchLerp=Mathf.Lerp(stretchLerp, 1f, scaleRate);			
			renderer.material.SetFloat("_Stretched", stretchLerp);
		}
		// testRotBreak is set only when a force shader is installed, and this class never clears
		// it.
		if (testForce && testRotBreak){
			renderer.material.SetFloat("_RotationAngle", testRot);
		}
	}
}
