// Stand-ins for the Unity Standard Assets scripts that the game uses and does not hold (the character
// controller, mouse look and two image effects), written from the game's calls: only the called members.
using UnityEngine;

// Mouse look: turns its transform by the "Mouse X" / "Mouse Y" axes times the sensitivities, on the axes chosen.
public class MouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseXAndY, MouseX, MouseY }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 1f;
	public float sensitivityY = 1f;

	void Update()
	{
		float x = axes == RotationAxes.MouseY ? 0 : Input.GetAxis("Mouse X") * sensitivityX;
		float y = axes == RotationAxes.MouseX ? 0 : Input.GetAxis("Mouse Y") * sensitivityY;
		if (x != 0 || y != 0) transform.localRotation = Quaternion.AngleAxis(x, Vector3.up) * transform.localRotation * Quaternion.AngleAxis(-y, Vector3.right);
	}
}

// First-person input: the game only switches it on and off.
public class FPSInputController : MonoBehaviour { }

// Character motor: its speed and jump state, and whether a collider is just below it.
public class CharacterMotor : MonoBehaviour
{
	public class CharacterMotorMovement { public float maxForwardSpeed = 10f; }
	public class CharacterMotorJumping { public bool jumping; }
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();

	public bool IsGrounded()
	{
		RaycastHit hit;
		return Physics.Raycast(transform.position, -Vector3.up, out hit, transform.lossyScale.y / 2 + 0.1f);
	}
}

// Bloom image effect: its intensity.
public class BloomAndLensFlares : MonoBehaviour
{
	public float bloomIntensity = 1f;
}

// Depth of field image effect: the object it focuses on.
public class DepthOfField : MonoBehaviour
{
	public Transform objectFocus;
}
