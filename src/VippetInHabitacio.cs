/*
 * Runs one pet in a room as a state machine driven from LateUpdate. Each frame, SwitchAnimations
 * first reacts once to any state change, then the handler for the current state steers, feeds or
 * puts the pet to sleep. Start caches the head bones, detaches the Target child into world space,
 * and creates two hidden helper spheres shared by the handlers: turningTarget for body heading and
 * headTarget for gaze. Select and Deselect move the pet between SELECTED and IDLE. MoveToTarget
 * advances the going-to states to IDLE, EATING or SLEEPING on arrival, and eating and sleeping
 * award points through PlayerData.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VippetInHabitacio : MonoBehaviour {
	
	/// <summary>
	/// Other code drives the pet by setting this field, and lastState lets SwitchAnimations notice
	/// the change on the next frame.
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
	/// <summary>
	/// Until this time, MoveToTarget skips its arrival checks. It is set to now plus turningTime on
	/// entering RUNNING or GOINGTOEAT.
	/// </summary>
	private float timeToRun;
	
	private GameObject turningTarget;
	private GameObject headTarget;
	
	private Transform rayOrigin;
	
	public GameObject building;
	
	public AudioClip selectVippetSound;
	public AudioClip chooseDirectionSound;
	public AudioClip runningSound;
	
	public GameObject bol;
	
	public GameObject parpellaDr;
	public GameObject parpellaEs;
	
	public PlayerData pd;
	
	public GameObject pdo;
	
	public float puntuaRate;
	/// <summary>
	/// Eat or Sleep may award points again only after this time: Eat spaces awards 1 or 2 seconds
	/// apart, Sleep 1 second apart.
	/// </summary>
	public float nextPuntuationTime;
	
	public float stopEatingTime;
	/// <summary>
	/// This flag is cleared only when SwitchAnimations enters IDLE, so each new meal starts a fresh
	/// ten-second timer.
	/// </summary>
	public bool startedEating = false;
	
	public GameObject particles;
	
	public void Start () {
		selected = false;
	
		vippetCos = transform.Find("VippetsCos").gameObject;
		vippetHead = transform.Find("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head");
		vippetCabell = transform.Find("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head/Cabell").gameObject;
		
		vippetCabellInitialTransform = vippetCabell.transform;
		
		target = transform.FindChild ("Target").gameObject;
		target.name = transform.root.name + "TargetPosition";
		target.transform.position = transform.position;
		// Unparenting leaves the marker at a fixed world position instead of following the pet, so
		// it can act as a destination.
		target.transform.parent = null;
		target.renderer.enabled = false;
		
		// The helper spheres are hidden and their colliders disabled, which keeps the raycast in
		// MoveToTarget from hitting them.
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
		
		bol = GameObject.Find ("BolDeMenjar");
		parpellaDr = GameObject.Find ("ParpellaDr");
		parpellaEs = GameObject.Find ("ParpellaEs");
		pdo = GameObject.Find ("PlayerData");
		
		if (pdo) {
			pd = pdo.GetComponent ("PlayerData") as PlayerData;
		}
		
		particles = GameObject.Find ("Particles Menjar");
	}
	
	public void LateUpdate () {
		// This runs before the handlers, so a state set during the previous frame gets its
		// animation and timer before it is acted on.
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
			case vippetStates.GOINGTOEAT:
				// The pet faces the bowl first. MoveToTarget then re-places turningTarget starting
				// from the bowl position and turns again, so its result sets the final heading.
				turningTarget.transform.position = bol.transform.position;
				transform.LookAt(turningTarget.transform.position);
				MoveToTarget();
				break;
			case vippetStates.EATING:
				turningTarget.transform.position = bol.transform.position;
				transform.LookAt(turningTarget.transform.position);
				Eat();
				break;
			case vippetStates.GOINGTOSLEEP:
				turningTarget.transform.position = target.transform.position + new Vector3(1,0,1);
				transform.LookAt(turningTarget.transform.position);
				MoveToTarget();
				break;
			case vippetStates.SLEEPING:
				turningTarget.transform.position = target.transform.position + new Vector3(1,0,1);
				transform.LookAt(turningTarget.transform.position);
				Sleep();
				break;
				
		}
	}
	
	public void SwitchAnimations () {
		// The block acts once per change because lastState is written at its end. Both fields
		// start as IDLE, so no animation is triggered until the first change.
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
					startedEating = false;
					audio.Stop ();
					break;
				case vippetStates.RUNNING:
					vippetCos.animation.CrossFade("Running", 0.5f);
					vippetCabell.animation.CrossFade("Running", 0.5f);
					// This delays the arrival checks in MoveToTarget by turningTime. GOINGTOSLEEP
					// does not reset it and reuses whatever value was last set.
					timeToRun = Time.time + turningTime;
					particles.particleEmitter.emit = false;
					break;
				case vippetStates.GOINGTOEAT:
					vippetCos.animation.CrossFade("Running", 0.5f);
					vippetCabell.animation.CrossFade("Running", 0.5f);
					timeToRun = Time.time + turningTime;
					break;
				case vippetStates.GOINGTOSLEEP:
					vippetCos.animation.CrossFade("Running", 0.5f);
					vippetCabell.animation.CrossFade("Running", 0.5f);
					break;
				case vippetStates.EATING:
					vippetCos.animation.CrossFade("Eating", 0.5f);
					vippetCabell.animation.CrossFade("Idle", 0.5f);
					// The Cabell idle clip is frozen at speed 0 while eating or sleeping; entering
					// IDLE restores it to 1.
					vippetCabell.animation["Idle"].speed = 0;
					audio.Stop ();
					break;	
				case vippetStates.SLEEPING:
					vippetCos.animation.CrossFade("Sleeping", 1);
					vippetCabell.animation.CrossFade("Idle", 0.5f);
					vippetCabell.animation["Idle"].speed = 0;
					audio.Stop ();
					break;
					
			}
			
			lastState = vippetState;
		}
	}
	
	public void SelectedState () {
		// headTarget eases toward the camera by 5 × deltaTime of the gap per frame, about 0.083 at
		// 60 fps, so the head turns gradually.
		headTarget.transform.position = Vector3.Slerp(headTarget.transform.position, Camera.main.transform.position, 5 * Time.deltaTime);
		vippetHead.LookAt(headTarget.transform.position);
		// After LookAt aims the bone's forward axis at the head point, a fixed -90 is added on y
		// and z.
		vippetHead.transform.eulerAngles = vippetHead.transform.eulerAngles + new Vector3(0, -90, -90);
	}
	
	public void Select () {
		vippetState = vippetStates.SELECTED;
		
		target.transform.position = transform.position;
		turningTarget.transform.position = transform.position;
		
			target.renderer.enabled = true;
		
		selected = true;
		
		audio.clip = selectVippetSound;
		audio.loop = false;
		audio.Play();
	}
	
	public void Deselect () {
		selected = false;
		vippetState = vippetStates.IDLE;
		
		target.renderer.enabled = false;
	}
	
	public void MoveToTarget () {
		// A 100-unit ray goes out along RayOrigin's forward axis. On a hit, the heading point
		// jumps to the hit point; otherwise it eases toward target by turningTime/5 of the gap
		// each frame, e.g. 0.2 when turningTime is 1.
		Vector3 fwd = rayOrigin.TransformDirection(Vector3.forward);
		
		Ray ray = new Ray (rayOrigin.transform.position, fwd);
		RaycastHit hit;
		
		Debug.DrawRay(rayOrigin.position, fwd * 100, Color.green);
		
		if (Physics.Raycast(ray, out hit, 100)) {
			print (hit.collider.gameObject.name);
			turningTarget.transform.position = hit.point;
		}
		else {
			turningTarget.transform.position = Vector3.Lerp (turningTarget.transform.position, target.transform.position, turningTime/5);
		}
		
		transform.LookAt(turningTarget.transform.position);
		
		// Coming within 0.3 units of target ends the move, and the next state depends on which
		// going-to state is active.
		if (Time.time > timeToRun) {
			switch (vippetState) {
				case vippetStates.RUNNING:		
					if (Vector3.Distance (transform.position, target.transform.position) < 0.3f) {
						vippetState = vippetStates.IDLE;
					}
					break;
				case vippetStates.GOINGTOEAT:		
					if (Vector3.Distance (transform.position, target.transform.position) < 0.3f) {
						vippetState = vippetStates.EATING;
					}
					break;
				case vippetStates.GOINGTOSLEEP:
					if (Vector3.Distance (transform.position, target.transform.position) < 0.3f) {
						vippetState = vippetStates.SLEEPING;
					}
					break;
			}
		}
	}
	
	public void IdlePosition () {
		// This runs on every idle frame and undoes Sleep's disabling of Parpadeo.
		GetComponent<Parpadeo>().enabled = true;
		if (selected) {
			// Only a selected pet moves here. Its position eases toward target by 2 × deltaTime of
			// the gap per frame, about 0.033 at 60 fps, while its heading eases toward a point 1
			// unit past the target on z.
			headTarget.transform.position = transform.position + new Vector3(0, 0, 10);
			transform.position = Vector3.Lerp(transform.position, target.transform.position, 2*Time.deltaTime);
			turningTarget.transform.position = Vector3.Slerp(turningTarget.transform.position, target.transform.position + new Vector3(0, 0, 1), 2*Time.deltaTime);
			transform.LookAt(turningTarget.transform.position);
		}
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
		audio.enabled = true;
		audio.Play();
	}
	
	public void Eat () {
		// Called every EATING frame, so the PlayerData flags and the CoverNeed message with 0,
		// sent to the root object's components, repeat each frame.
		pd.show = true;
		pd.showBack = false;
		pd.showCountDown = false;
		
		particles.particleEmitter.emit = true;
		audio.Stop();
		transform.root.gameObject.SendMessage("CoverNeed", 0);
		
		// With int arguments, Random.Range excludes the maximum, so both the delay and the points
		// awarded are 1 or 2.
		puntuaRate = Random.Range(1, 3);
		if (Time.time > nextPuntuationTime) {
			nextPuntuationTime = Time.time + puntuaRate;
			pd.IncreasePoints(Random.Range(1, 3));
		}
		
		// The first eating frame sets the end time ten seconds ahead. Once it passes, the emitter
		// stops, the state returns to IDLE and the direction clip plays once.
		if (startedEating == false) {
			stopEatingTime = Time.time + 10;
			startedEating = true;
		}
		
		if (startedEating == true && Time.time > stopEatingTime) {
			particles.particleEmitter.emit = false;
			vippetState = vippetStates.IDLE;
			audio.loop = false;
			audio.clip = chooseDirectionSound;
			audio.Play();
		}
	}
	
	
	public void Sleep () {
		pd.show = true;
		pd.showBack = false;
		pd.showCountDown = false;
		
		GetComponent<Parpadeo>().enabled = false;
		parpellaDr.renderer.enabled = true;
		parpellaEs.renderer.enabled = true;
		
		// While asleep, points come at 1 per second, and each frame sets the needs multiplier to 5
		// and sends CoverNeed with 1.
		puntuaRate = 1;
		GetComponent<VippetNeeds>().nextNeedTimeIncrementMultiplier = 5;
		transform.root.gameObject.SendMessage("CoverNeed", 1);
		
		if (Time.time > nextPuntuationTime) {
			nextPuntuationTime = Time.time + puntuaRate;
			pd.IncreasePoints(1);
		}
	}
	
	/// <summary>
	/// This hides the ParpellaDr and ParpellaEs objects and re-enables Parpadeo, reversing what
	/// Sleep turns on.
	/// </summary>
	public void BeNormal () {
		GetComponent<Parpadeo>().enabled = true;
		parpellaDr.renderer.enabled = false;
		parpellaEs.renderer.enabled = false;
	}
	
	
}
