/*
 * Plays footstep and landing sounds chosen by the surface that a short downward raycast hits. On
 * the ground, a timer scaled by input plays a random walk clip every StepTime. After leaving the
 * ground, or shortly after Jump, the next grounded frame plays a landing clip. Pressing or
 * releasing LeftShift divides or multiplies StepTime by SprintMultiplyer.
 */
using UnityEngine;

public class Footsteps : MonoBehaviour {

	public LayerMask PlayerMask;
	public AudioClip[] WoodWalk;
	public AudioClip[] ConcreateWalk;
	public AudioClip[] WoodLand;
	public AudioClip[] ConcreateLand;
	
	public float PitchRandomness = 1;
	public float StepTime = 1;
	public float SprintMultiplyer = 2;
	
	private float StartingPitch;
	
	private bool Jumping = false;
	private float Timer = 0;
	// Use this for initialization
	void Start () {
		StartingPitch = audio.pitch;
	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawLine(transform.position, transform.position - transform.up*1.0f, Color.red);
		RaycastHit hit;
		if(Physics.Raycast(transform.position, -transform.up, out hit, 1.5f, PlayerMask))
		{
			int i = 0;
			if(!Jumping && !audio.isPlaying)
			{
				// The input is summed and clamped to 0..1, so forward plus strafe counts the same
				// as forward alone. With StepTime 1, a step sounds after one second of full input.
				Timer += Time.deltaTime*(Mathf.Clamp(Mathf.Abs(Input.GetAxis("Vertical"))+Mathf.Abs(Input.GetAxis("Horizontal")),0.0f,1.0f));
				if(Timer >= StepTime)
				{
					// Layers 9 and 20 choose the wood clip sets; any other layer uses the
					// ConcreateWalk set.
					if(hit.collider.gameObject.layer == 9 || hit.collider.gameObject.layer == 20)
					{
						// Random.Range with int bounds leaves out the upper bound, so the index
						// stays inside the array.
						i = Mathf.RoundToInt(Random.Range(0, WoodWalk.Length));
						audio.clip = WoodWalk[i];
					}else
					{
						i = Mathf.RoundToInt(Random.Range(0, ConcreateWalk.Length));
						audio.clip = ConcreateWalk[i];
					}
					audio.pitch = Random.Range (StartingPitch-PitchRandomness, StartingPitch+PitchRandomness);
					audio.PlayOneShot(audio.clip);
					Timer = 0;
				}
			}else if(Jumping)
			{
				if(hit.collider.gameObject.layer == 9 || hit.collider.gameObject.layer == 20)
				{
					i = Mathf.RoundToInt(Random.Range(0, WoodLand.Length));
					audio.clip = WoodLand[i];
				}else
				{
					i = Mathf.RoundToInt(Random.Range(0, ConcreateLand.Length));
					audio.clip = ConcreateLand[i];
				}
				audio.pitch = Random.Range (StartingPitch-PitchRandomness, StartingPitch+PitchRandomness);
				audio.Play();
				Jumping = false;
			}
		}else
		{
			Jumping = true;
		}
		
		if(!Jumping){
			if(Input.GetButtonDown("Jump")){
				// Jumping is set 0.1 s later, not at once, so the landing branch does not fire
				// while the ray still hits the ground.
				Invoke("SetJumping", 0.1f);
				Timer = 0;
			}
		}
		
		if(Input.GetKeyDown(KeyCode.LeftShift))
		{
			StepTime /= SprintMultiplyer;
		}else if(Input.GetKeyUp(KeyCode.LeftShift))
		{
			StepTime *= SprintMultiplyer;
		}
	}
	
	void SetJumping(){
		Jumping = true;
	}
}
