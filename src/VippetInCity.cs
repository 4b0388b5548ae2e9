/*
 * Drives a Unity character through a per-frame state machine that handles selection, running to a
 * point, and walking into a building. LateUpdate first calls SwitchAnimations, which starts
 * animations and sounds once per state change by comparing against lastState, and then runs the
 * handler for the current state. Movement relies on three helper objects built in Start: target
 * (the destination, detached from the character), turningTarget (the point the body faces) and
 * headTarget (the point the head tracks while selected). Reaching within 0.3 units of target moves
 * RUNNING to IDLE, and GOINGTOBUILDING through ENTERINGBUILDING to ENTEREDBUILDING.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VippetInCity : MonoBehaviour
{
	/// <summary>
	/// Public, so other code can set it; LateUpdate reads it every frame.
	/// </summary>
	public vippetStates vippetState = vippetStates.IDLE;
	/// <summary>
	/// Starts equal to vippetState, so SwitchAnimations plays no transition on the first frame.
	/// </summary>
	private vippetStates lastState = vippetStates.IDLE;
	public float speed;
	public bool selected;
	public GameObject target;
	private GameObject vippetCos;
	private GameObject vippetCabell;
	private Transform vippetHead;
	private Transform vippetCabellInitialTransform;
	public float turningTime;
	/// <summary>
	/// Arrival checks in MoveToTarget wait until this time. For example, entering RUNNING at time
	/// 10 with turningTime 0.5 allows checks from 10.5 on.
	/// </summary>
	private float timeToRun;
	private GameObject turningTarget;
	private GameObject headTarget;
	private Transform rayOrigin;
	public GameObject building;
	public AudioClip selectVippetSound;
	public AudioClip chooseDirectionSound;
	public AudioClip runningSound;
	
	public void  Start (){
		selected = false;
		
		vippetCos = transform.Find("VippetsCos").gameObject;
		
		vippetHead = transform.Find("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head");
		
		vippetCabell = transform.Find("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head/Cabell").gameObject;
		vippetCabellInitialTransform = vippetCabell.transform;
		
		target = transform.FindChild("Target").gameObject;
		target.name = transform.root.name+"TargetPosition";	
		target.transform.position = transform.position;
		// Unparented after being placed on the character, so it stays put while the character
		// moves toward it.
		target.transform.parent = null;
		target.renderer.enabled = false;
		
		turningTarget = GameObject.CreatePrimitive(PrimitiveType.Cube);
		turningTarget.name = transform.root.name+"TurningTarget";	
		// One unit ahead on world z, which gives the character a starting facing.
		turningTarget.transform.position = transform.position + new Vector3(0, 0, 1);
		turningTarget.renderer.enabled = false;
		turningTarget.collider.enabled = false;
		
		headTarget = GameObject.CreatePrimitive(PrimitiveType.Cube);
		headTarget.name = transform.root.name+"HeadTarget";
		headTarget.transform.position = transform.position;
		headTarget.renderer.enabled = false;
		headTarget.collider.enabled = false;
		
		rayOrigin = transform.Find("RayOrigin");
		
		// The negated test also replaces zero, negative values and NaN with 1.
		if(!(speed>0))
			speed = 1;
	}
	
	public void  LateUpdate (){
		SwitchAnimations();
		
		switch(vippetState){
			case vippetStates.SELECTED:
				SelectedState();
				break;
			case vippetStates.IDLE:
				IdlePosition();
				
				float distToTargetIdle = Vector3.Distance (transform.position, target.transform.position);
				// At a distance of exactly 0.3 the state stays IDLE, matching the strict < 0.3
				// that ends RUNNING.
				if(distToTargetIdle > 0.3f)
					vippetState = vippetStates.RUNNING;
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
		}
	}
	
	public void  SwitchAnimations (){
		if(vippetState != lastState){
			if(vippetState == vippetStates.SELECTED){
				vippetCos.animation.Play("idle");
				vippetCabell.animation.Play("Idle");
				// Rewind after Play restarts both clips from their start, at half speed.
				vippetCos.animation.Rewind("idle");
				vippetCabell.animation.Rewind("Idle");
				vippetCos.animation["idle"].speed = 0.5f;
				vippetCabell.animation["Idle"].speed = 0.5f;
			}else if(vippetState == vippetStates.IDLE){
				vippetCos.animation.Rewind("idle");
				vippetCabell.animation.Rewind("Idle");
				vippetCos.animation["idle"].speed = 1;
				vippetCabell.animation["Idle"].speed = 1;
				vippetCos.animation.CrossFade("idle",0.5f);
				vippetCabell.animation.CrossFade("Idle",0.5f);
				audio.Stop();
			}else if(vippetState == vippetStates.RUNNING || vippetState == vippetStates.GOINGTOBUILDING){
				vippetCos.animation.CrossFade("Running",0.5f);
				vippetCabell.animation.CrossFade("Running",0.5f);
				
				// Gives the body turningTime seconds to turn before MoveToTarget may declare
				// arrival.
				timeToRun = Time.time + turningTime;
			}else if(vippetState == vippetStates.ENTERINGBUILDING){
				vippetCos.animation.CrossFade("Running",0.5f);
				vippetCabell.animation.CrossFade("Running",0.5f);
			}
			lastState = vippetState;
		}
	}
	
	public void  SelectedState (){
		// Each frame moves 5*deltaTime of the remaining way toward the camera, about 8% at 60 fps.
		headTarget.transform.position = Vector3.Slerp(headTarget.transform.position,Camera.main.transform.position,5 * Time.deltaTime);
		vippetHead.LookAt(headTarget.transform.position);
		// The offset is added after LookAt has reset the rotation, so it does not build up over
		// frames.
		vippetHead.transform.eulerAngles = vippetHead.transform.eulerAngles+new Vector3(0,-90,-90);
	}
	
	public void  Select (){
		vippetState = vippetStates.SELECTED;
		
		((NavMeshAgent)GetComponent(typeof(NavMeshAgent))).enabled = true;
		((NavMeshDest)GetComponent(typeof(NavMeshDest))).enabled = true;
		
		// The target is moved to the character's x and z but at the height of the TouchFloor
		// object, so IdlePosition's lerp also brings the character to floor height.
		target.transform.position = transform.position;
		var fixedHeight = GameObject.Find("TouchFloor").transform.position.y;
		Vector3 targetpos = target.transform.position;
		targetpos.y = fixedHeight;
		target.transform.position = targetpos;
		turningTarget.transform.position = transform.position;
		target.renderer.enabled = true;
		
		selected = true;
		
		audio.clip = selectVippetSound;
		audio.loop = false;
		audio.Play();
		
		PlayerPrefs.SetString("LastSelectedVippet",transform.root.name);
		PlayerPrefs.Save();
	}
	
	public void  Deselect (){
		selected = false;
		vippetState = vippetStates.IDLE;
		target.renderer.enabled = false;
	}
	
	public void  MoveToTarget (){
		//Create a Ray
		var fwd = rayOrigin.TransformDirection (Vector3.forward);
		var ray = new Ray(rayOrigin.transform.position,fwd);
			
		RaycastHit hit;
			
		Debug.DrawRay(rayOrigin.position,fwd * 100,Color.green);
			
		// A hit within 100 units snaps the facing point to the hit. A miss drifts it toward target
		// by turningTime/5 of the gap per frame, not scaled by deltaTime, so turningTime 1 gives
		// 20%.
		if( Physics.Raycast(ray, out hit, 100) ){
			turningTarget.transform.position = hit.point;
		}else{
			turningTarget.transform.position = Vector3.Lerp(turningTarget.transform.position,target.transform.position,turningTime/5);
		}
		
		transform.LookAt (turningTarget.transform.position);
		
		// The ENTERINGBUILDING case is reached only through EnterBuilding. timeToRun is not reset
		// for that state, so its check runs at once.
		if(Time.time > timeToRun){
			switch(vippetState){
				case vippetStates.RUNNING:
					var distToTarget = Vector3.Distance (transform.position, target.transform.position);
					if(distToTarget < 0.3f)
						vippetState = vippetStates.IDLE;
					break;
				case vippetStates.GOINGTOBUILDING:
					var distGoToBuilding = Vector3.Distance (transform.position, target.transform.position);
					if(distGoToBuilding < 0.3f)
						vippetState = vippetStates.ENTERINGBUILDING;
					break;
				case vippetStates.ENTERINGBUILDING:
					var distEnteringBuilding = Vector3.Distance (transform.position, target.transform.position);
					if(distEnteringBuilding < 0.3f)
						vippetState = vippetStates.ENTEREDBUILDING;
					break;
			}
		}
	}
	
	public void  IdlePosition (){
		if(selected){
			
			// Parks the head target 10 units ahead, so SelectedState's slerp starts from there on
			// the next selection.
			headTarget.transform.position = transform.position + new Vector3(0,0,10);
			
			// Closes 2*deltaTime of the gap each frame, easing in rather than moving at a constant
			// speed.
			transform.position = Vector3.Lerp (transform.position, target.transform.position, 2 * Time.deltaTime);
			
			turningTarget.transform.position = Vector3.Slerp(turningTarget.transform.position,target.transform.position+new Vector3(0, 0, 1), 2 * Time.deltaTime);
			
			transform.LookAt (turningTarget.transform.position);
		}
	}
	
	public void  EnterBuilding (){
		//Go to building's position
		var buildingXPos = building.transform.Find("Dins").position.x;
		var tempTargetXPos = target.transform.position;
		tempTargetXPos.x = buildingXPos;
		target.transform.position = tempTargetXPos;
		
		var buildingZPos = building.transform.Find("Dins").position.z;
		var tempTargetZPos = target.transform.position;
		tempTargetZPos.z = buildingZPos;
		target.transform.position = tempTargetZPos;
		
		//Turn to building's position
		turningTarget.transform.position = Vector3.Slerp(turningTarget.transform.position,target.transform.position+new Vector3(0, 0, 1), 2 * Time.deltaTime);
		
		MoveToTarget();
	}
	
	public void  EnteredBuilding (){
		print("ENTERED BUILDING!!");
		audio.Stop();
	}
	
	public IEnumerator Bark (){
		audio.loop = false;
		audio.clip = chooseDirectionSound;
		audio.Play();
		
		// Yields only when run with StartCoroutine. After 0.75 s the looping running clip replaces
		// the one-shot clip.
		yield return new WaitForSeconds(0.75f);
		
		audio.clip = runningSound;
		audio.loop = true;
		audio.Play();
	}
	
	public void  BarkOnly (){
		audio.loop = false;
		audio.clip = chooseDirectionSound;
		audio.Play();
	}
}
