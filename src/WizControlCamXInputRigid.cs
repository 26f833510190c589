using UnityEngine;

/// <summary>
/// Third-person wizard controller stepped in FixedUpdate: reads one gamepad, moves through a
/// CharacterController, aims a crosshair by raycast, fires on a cooldown and pushes or pulls
/// rigidbodies with the triggers.
/// </summary>
public class WizControlCamXInputRigid : MonoBehaviour {
	
	public enum Players {Player1, Player2, Player3, Player4}
	public Players playerNumber;
	
	bool playerIndexSet = false;
	XInputDotNetPure.PlayerIndex playerIndex;
	XInputDotNetPure.GamePadState state;
	XInputDotNetPure.GamePadState prevState;
	
	public float sensitivityX = 0.2f;
	public float sensitivityY = 0.17f;
	
	public Transform followTarget;
	public Camera cam;
	public Transform crosshairs;
	
	ParticleEmitter particle;
	
	CharacterController cc;
	float playerRot = 0f;
	Vector3 forcesVector = new Vector3();
	
	float originalFov;
	float fovChange;
	
	const float mouseMod = 4f;
	float realmouseX;//reworks the unity axis dealio
	float realmouseY;
	
	public float jumpStrength = 0.5f;
	
	public Rigidbody projectile;
	public float projectileSpeed = 30;
	public Transform projectileFirepoint;
	public float projectileRefireRate = 1f;
	private float projectileCanFire = 0;
	
	public AudioClip fireballClip;
	public AudioClip pushClip;
	public AudioClip pullClip;
	float prevVol;
	// Use this for initialization
	void Start () {
		
		cc = GetComponent<CharacterController>();
		originalFov = cam.fieldOfView;
		particle = GetComponentInChildren<ParticleEmitter>();
	}
	
	void FixedUpdate () {
		
		// The enum values 0..3 are cast straight to PlayerIndex, so the enum order must stay
		// Player1..Player4.
		state = XInputDotNetPure.GamePad.GetState((XInputDotNetPure.PlayerIndex)playerNumber);
		
		realmouseX += state.ThumbSticks.Right.X * sensitivityX;
		realmouseY += state.ThumbSticks.Right.Y * sensitivityY;
		
		// Damping keeps the stick's look speed bounded: a held stick at 1 settles at
		// 0.2*0.8/(1-0.8) = 0.8 per step before mouseMod.
		realmouseX *= 0.8f;
		realmouseY *= 0.8f;
		//dont worry about this too much, just sticks mouse input
		playerRot += realmouseX * mouseMod;
		transform.eulerAngles = new Vector3(0, playerRot, 0);
		
		//take our input
		Vector3 move = new Vector3();
		move.x += state.ThumbSticks.Left.X;
		move.z += state.ThumbSticks.Left.Y;
		move = followTarget.transform.TransformDirection(move);
		move.y = 0f;
		move.Normalize();
		move *= new Vector3(state.ThumbSticks.Left.X, 0, state.ThumbSticks.Left.Y).magnitude;
		
		forcesVector += move * 0.02f; //move by the input
		
		// Horizontal speed at a full stick levels off at 0.02/(1-0.9) = 0.2 units per step;
		// gravity is left undamped.
		forcesVector.x *= 0.9f; //slow us down
		forcesVector.z *= 0.9f;
		forcesVector.y -= 0.02f;
		
		cc.Move(forcesVector); // actually move
		
		if (cc.isGrounded){ //if theres something under us
			// Clearing vertical speed on the ground stops gravity piling up between steps.
			forcesVector.y = 0f;
			
			// The 0.1 second gate ignores buttons held down as the level loads.
			if ( state.Buttons.RightShoulder == XInputDotNetPure.ButtonState.Pressed && Time.timeSinceLevelLoad > 0.1f){ //press the right shoulder to jump
				GetComponent<AudioSource>().Play();
				forcesVector.y = jumpStrength;
			}
		}
		
		
		projectileFirepoint.LookAt(crosshairs);
		if (projectileCanFire <= 0){
			if (state.Buttons.LeftShoulder == XInputDotNetPure.ButtonState.Pressed && Time.timeSinceLevelLoad > 0.1f){
				//we instatiate the projectile
				Rigidbody projectileInstance = (Rigidbody)Instantiate(projectile,  projectileFirepoint.position, projectileFirepoint.rotation);
				projectileInstance.velocity = projectileFirepoint.forward*projectileSpeed;
				projectileFirepoint.audio.PlayOneShot(fireballClip);
				projectileCanFire = projectileRefireRate;
			}
		}
		
		if (projectileCanFire > 0){//count down the refire timer
			projectileCanFire -= Time.deltaTime;
		}
		
		crosshairs.GetComponent<Renderer>().material.color = Color.red;
		
		Ray ray = new Ray(followTarget.transform.position, followTarget.transform.forward); //raytrace
		RaycastHit hit = new RaycastHit();
		// Only layer 0 (Default) is hit by the aim ray.
		int layerMask = 1 << 0;
		
		if (Physics.Raycast(ray, out hit, 20f, layerMask)){ //the crosshair moves to the hit point (or 20 meters away)
			// Nudging 0.1 along the normal keeps the crosshair from sinking into the surface.
			crosshairs.transform.position = hit.point + hit.normal * 0.1f;
			crosshairs.transform.LookAt(followTarget.transform.position);
			crosshairs.transform.Rotate(90, 0, 0);
			if (hit.rigidbody){
				if (!hit.rigidbody.isKinematic){
					crosshairs.GetComponent<Renderer>().material.color = Color.green;
				}
			}
		}
		else{
			crosshairs.transform.position = followTarget.transform.position + followTarget.transform.forward * 20f;
			crosshairs.transform.LookAt(followTarget.transform.position);
			crosshairs.transform.Rotate(90, 0, 0);
		}
		
		
		//controls the cool wizard spell thing
		float spellMixer = state.Triggers.Left - state.Triggers.Right;
		particle.minEmission = Mathf.Abs(spellMixer)*80;
		particle.maxEmission = Mathf.Abs(spellMixer)*80;
		
		particle.localVelocity = new Vector3(0, 0, -spellMixer);
		
		// Volume fades by 10% a step from last step's value unless the push/pull branch sets it
		// again below.
		projectileFirepoint.audio.volume = prevVol * 0.9f;//we do relative volume changes so we can pitch based on volume
		// When the ray missed, hit is the empty default, so its rigidbody is null and nothing is
		// pushed.
		if (hit.rigidbody){//if this object has a rigibody
			if (!hit.rigidbody.isKinematic){//and it can touched
				
				// Push or pull runs only while exactly one trigger is past 0.15; both or neither
				// leaves the object alone.
				if ((state.Triggers.Left <= 0.15 && state.Triggers.Right > 0.15) || (state.Triggers.Left > 0.15 && state.Triggers.Right <= 0.15)){//in this state the sounds change to indicate attraction or repulsion
					projectileFirepoint.audio.clip = (spellMixer > 0f) ? pushClip : pullClip;
					if (!projectileFirepoint.audio.isPlaying){
						projectileFirepoint.audio.Play();
					}
					projectileFirepoint.audio.volume = 0.5f + Mathf.Abs(spellMixer);
					projectileFirepoint.audio.pitch = 1f + Mathf.Abs(spellMixer) * 0.5f;
					
					// Positive spellMixer (left trigger) pushes along forward, negative pulls.
					hit.rigidbody.AddForce(projectileFirepoint.forward * 100f * spellMixer);//move this other rigidbody based on the attraction
				}
			}
		}
		prevVol = projectileFirepoint.audio.volume;
			
		followTarget.transform.position = transform.position;
		Vector3 angles = followTarget.transform.eulerAngles;
		angles.x -= realmouseY * mouseMod;
		angles.y = playerRot;
		
		
		// Pitch clamp in Unity's 0..360 angles: 75 is the lowest look down, 320 (-40) the highest
		// look up, 200 splits the two.
		if (angles.x > 75f && angles.x < 200f) angles.x = 75f;
		if (angles.x < 320f && angles.x > 200f) angles.x = 320f;
		angles.z = 0f;
		
		followTarget.transform.eulerAngles = angles;
		
		followTarget.transform.Translate(1,1,-4);
		
		//CAMERAWORK STUFF
		fovChange -= (fovChange - forcesVector.magnitude*160f)*0.02f;//strays a bit from the forces
		cam.fieldOfView = originalFov + fovChange;
		
		if (playerRot < -180f) playerRot += 360f; //keep rotation within -180..180
		if (playerRot > 180f) playerRot -= 360f;
		
		cam.transform.position = Vector3.Lerp(cam.transform.position, followTarget.transform.position, .1f);
		cam.transform.rotation = Quaternion.Slerp(cam.transform.rotation, followTarget.transform.rotation, .3f);
		
		prevState = state;
	}
}
