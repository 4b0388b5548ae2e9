/*
 * Runs one pet as a state machine driven from LateUpdate. SwitchAnimations reacts once to each
 * state change, then a per-state handler steers the pet, and a final distance check forces RUNNING
 * whenever the pet is away from its target. Start detaches the Target child into world space,
 * builds the hidden turningTarget and headTarget spheres shared by the handlers, and records the
 * start position. The building path runs GOINGTOBUILDING, then ENTERINGBUILDING, then
 * ENTEREDBUILDING, with MoveToTarget taking each step once the pet is within 0.3 units of the
 * target.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VippetInPelu : MonoBehaviour {
	
	/// <summary>
	/// Other code drives the pet by setting this field, and lastState lets SwitchAnimations notice
	/// the change.
	/// </summary>
	public vippetStates vippetState = vippetStates.IDLE;
	private vippetStates lastState = vippetStates.IDLE;
	
	public float speed;
	public bool selected = false;
	
	public GameObject target;
	private GameObject vippetCos;
	private GameObject vippetCabell;
	
	private Transform vippetHead;
	private Transform vippetCabellInitialTransform;
	
	public float turningTime;
	private float timeToRun;
	
	private GameObject turningTarget;
	private GameObject headTarget;
	
	private Transform rayOrigin;
	
	public GameObject building;
	
	public AudioClip selectVippetSound;
	public AudioClip chooseDirectionSound;
	public AudioClip runningSound;
	
	/// <summary>
	/// Captured once in Start, before any movement.
	/// </summary>
	public Vector3 vippetStartPosition;
	
	public void Start () {
		selected = false;
	
		vippetCos = transform.Find("VippetsCos").gameObject;
		vippetHead = transform.Find("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head");
		vippetCabell = transform.Find("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head/Cabell").gameObject;
		
		vippetCabellInitialTransform = vippetCabell.transform;
		
		target = transform.FindChild ("Target").gameObject;
		target.name = transform.root.name + "TargetPosition";
		target.transform.position = transform.position;
		// Unparenting leaves the marker at a fixed world position rather than following the pet.
		target.transform.parent = null;
		target.renderer.enabled = false;
		
		// The helper spheres are hidden with colliders off, so the raycast in MoveToTarget cannot
		// hit them.
		turningTarget = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		turningTarget.name = transform.root.name + "TurningTarget";
		turningTarget.transform.position = transform.position + new Vector3(0, 0, 1);
		turningTarget.renderer.enabled = false;
		turningTarget.collider.enabled = false;
		
		headTarget = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		headTarget.name = transform.root.name + "HeadTarget";
		headTarget.transform.position = transform.position;
		headTarget.renderer.enabled = false;
		headTarget.collider.enabled = false;
		
		rayOrigin = transform.Find ("RayOrigin");
		
		if (speed <= 0) {
			speed = 1;
		}
		
		vippetStartPosition = transform.position;
	}
	
	public void LateUpdate () {
		// This runs first, so a state set during the previous frame gets its animation and timer
		// before its handler acts.
		SwitchAnimations();
		
		switch (vippetState) {
			case vippetStates.SELECTED:
				SelectedState();
				break;
			case vippetStates.IDLE:
				IdlePosition();
				break;
			case vippetStates.RUNNING:
				MoveToTarget();
				break;
			case vippetStates.GOINGTOBUILDING:
				MoveToTarget();
				break;
			case vippetStates.ENTERINGBUILDING:
				EnterBuilding();
				break;
			case vippetStates.ENTEREDBUILDING:
				EnteredBuilding();
				break;
			case vippetStates.EXITING:
				// EXITING only moves the heading point 1 unit along +x; it does not turn the pet
				// here.
				turningTarget.transform.position = transform.position + new Vector3(1, 0, 0);
				break;
		}
		
		// Runs after the state switch: whenever the pet is over 0.3 units from its target, the
		// state is forced to RUNNING, overriding the others but the building states, until it
		// arrives.
		if (vippetState != vippetStates.GOINGTOBUILDING && vippetState != vippetStates.ENTERINGBUILDING && Vector3.Distance (transform.position, target.transform.position) > 0.3f) {
			vippetState = vippetStates.RUNNING;
		}
	}
	
	public void SwitchAnimations () {
		// Only SELECTED, IDLE, RUNNING, GOINGTOBUILDING and ENTERINGBUILDING have cases; other
		// states still update lastState but change no animation.
		if (vippetState != lastState) {
			switch (vippetState) {
				case vippetStates.SELECTED:
					vippetCos.animation.Play("idle");
					vippetCabell.animation.Play("Idle");
					vippetCos.animation.Rewind("idle");
					vippetCabell.animation.Rewind("Idle");
					vippetCos.animation["idle"].speed = 0.5f;
					vippetCabell.animation["Idle"].speed = 0.5f;
					break;
				case vippetStates.IDLE:
					vippetCos.animation.Rewind("idle");
					vippetCabell.animation.Rewind("Idle");				
					vippetCos.animation["idle"].speed = 1;
					vippetCabell.animation["Idle"].speed = 1;
					vippetCos.animation.CrossFade("idle", 0.5f);
					vippetCabell.animation.CrossFade("Idle", 0.5f);
					audio.Stop ();
					break;
				case vippetStates.RUNNING:
					vippetCos.animation.CrossFade("Running", 0.5f);
					vippetCabell.animation.CrossFade("Running", 0.5f);
					// This holds off the arrival checks in MoveToTarget for turningTime seconds.
					// ENTERINGBUILDING does not reset it, so it reuses the time set on entering
					// GOINGTOBUILDING.
					timeToRun = Time.time + turningTime;
					break;
				case vippetStates.GOINGTOBUILDING:
					vippetCos.animation.CrossFade("Running", 0.5f);
					vippetCabell.animation.CrossFade("Running", 0.5f);
					timeToRun = Time.time + turningTime;
					break;
				case vippetStates.ENTERINGBUILDING:
					vippetCos.animation.CrossFade("Running", 0.5f);
					vippetCabell.animation.CrossFade("Running", 0.5f);
					break;
			}
			
			lastState = vippetState;
		}
	}
	
	public void SelectedState () {
		headTarget.transform.position = Vector3.Slerp(headTarget.transform.position, Camera.main.transform.position, 5 * Time.deltaTime);
		vippetHead.LookAt(headTarget.transform.position);
		// After LookAt aims the bone's forward axis at the eased head point, a fixed -90 is added
		// on y and z.
		vippetHead.transform.eulerAngles = vippetHead.transform.eulerAngles + new Vector3(0, -90, -90);
	}
	
	public void Select () {
		vippetState = vippetStates.SELECTED;
		
		// The NavMeshAgent and NavMeshDest components are turned on before both targets are reset
		// onto the pet.
		GetComponent<NavMeshAgent>().enabled=true;
		GetComponent<NavMeshDest>().enabled = true;
		
		
		target.transform.position = transform.position;
		turningTarget.transform.position = transform.position;
		
			target.renderer.enabled = true;
		
		selected = true;
		
		audio.clip = selectVippetSound;
		audio.loop = false;
		audio.Play();
		
		// Stores the root object's name and writes PlayerPrefs to disk immediately.
		PlayerPrefs.SetString("LastSelectedVippet", transform.root.gameObject.name);
		PlayerPrefs.Save();
		
		
	}
	
	public void Deselect () {
		selected = false;
		vippetState = vippetStates.IDLE;
		
		// Re-enables the collider on the root's child named Collider.
		transform.root.FindChild("Collider").collider.enabled = true;
		
		target.renderer.enabled = false;
	}
	
	public void MoveToTarget () {
		Vector3 fwd = rayOrigin.TransformDirection(Vector3.forward);
		
		Ray ray = new Ray (rayOrigin.transform.position, fwd);
		RaycastHit hit;
		
		Debug.DrawRay(rayOrigin.position, fwd * 100, Color.green);
		
		// On a hit within 100 units, the heading jumps to the hit point; otherwise it eases toward
		// target by turningTime/5 of the gap each frame, e.g. 0.4 when turningTime is 2.
		if (Physics.Raycast(ray, out hit, 100)) {
			print (hit.collider.gameObject.name);
			turningTarget.transform.position = hit.point;
		}
		else {
			turningTarget.transform.position = Vector3.Lerp (turningTarget.transform.position, target.transform.position, turningTime/5);
		}
		
		transform.LookAt(turningTarget.transform.position);
		
		// Within 0.3 units, the state steps on: RUNNING to IDLE, GOINGTOBUILDING to
		// ENTERINGBUILDING, and ENTERINGBUILDING to ENTEREDBUILDING.
		if (Time.time > timeToRun) {
			switch (vippetState) {
				case vippetStates.RUNNING:		
					if (Vector3.Distance (transform.position, target.transform.position) < 0.3f) {
						vippetState = vippetStates.IDLE;
						
						
					}
					break;
				case vippetStates.GOINGTOBUILDING:		
					if (Vector3.Distance (transform.position, target.transform.position) < 0.3f) {
						vippetState = vippetStates.ENTERINGBUILDING;
					}
					break;
				case vippetStates.ENTERINGBUILDING:
					if (Vector3.Distance (transform.position, target.transform.position) < 0.3f) {
						vippetState = vippetStates.ENTEREDBUILDING;
					}
					break;
			}
		}
	}
	
	public void IdlePosition () {
		if (selected) {
			headTarget.transform.position = transform.position + new Vector3(0, 0, 10);
			// A selected idle pet eases toward target by 2 × deltaTime of the gap each frame,
			// about 0.033 at 60 fps.
			transform.position = Vector3.Lerp(transform.position, target.transform.position, 2*Time.deltaTime);
			turningTarget.transform.position = Vector3.Slerp(turningTarget.transform.position, target.transform.position + new Vector3(0, 0, 1), 2*Time.deltaTime);
			transform.LookAt(turningTarget.transform.position);
		}
	}
	
	public void EnterBuilding () {
		// Each frame, the target's x and z are replaced with those of the building's Dins child
		// while its own y is kept, and then MoveToTarget checks for arrival there.
		Vector3 targetPosition = target.transform.position;
		targetPosition.x = building.transform.FindChild("Dins").position.x;
		target.transform.position = targetPosition;
		targetPosition = target.transform.position;
		targetPosition.z = building.transform.FindChild("Dins").position.z;
		target.transform.position = targetPosition;
		turningTarget.transform.position = Vector3.Slerp(turningTarget.transform.position, target.transform.position + new Vector3(0, 0, 1), 2*Time.deltaTime);
		MoveToTarget();
	}
	
	public void EnteredBuilding () {
		print ("ENTERED BUILDING!!");
		
		// Audio is stopped on every frame spent in this state.
		audio.Stop();
		
	}
	
	/// <summary>
	/// This is a coroutine run through StartCoroutine: the direction clip plays once, then after
	/// 0.75 s the running clip loops.
	/// </summary>
	public IEnumerator Bark () {
		audio.loop = false;
		
		audio.clip = chooseDirectionSound;
		audio.Play();
		yield return new WaitForSeconds (0.75f);
		audio.clip = runningSound;
		audio.loop = true;
		audio.Play();
		
	}
	
	
	
	
}
