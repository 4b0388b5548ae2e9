/*
 * Drives one pet in the selection hall through a three-state machine. Each LateUpdate first
 * restarts the animations when the state has changed, then runs the behaviour for the current
 * state. Select, a coroutine, lights the pet and turns its head to the camera. After
 * timeToStepForward it sets the pet RUNNING toward a point one unit back in z, and finally shows
 * the Go button. MoveToTarget hands back to IDLE on arrival, and IdlePosition walks a deselected
 * pet back to its hall spot, using the shared target, turningTarget and headTarget objects as
 * steering points.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VippetInSelectionHall : MonoBehaviour
{
	
	public vippetStates vippetState = vippetStates.IDLE;
	

	
	public float speed;
	public bool selected = false;
	
	
	
	/// <summary>
	/// Last state SwitchAnimations acted on; starting at IDLE means a pet that starts idle gets no
	/// animation change on its first frame.
	/// </summary>
	private vippetStates lastState = vippetStates.IDLE;
	
	
	public GameObject target;
	public GameObject selectionTargetPosition;
	public float timeToStepForward;
	
	private GameObject vippetCos;
	private GameObject vippetCabell;
	
	private Transform  vippetHead;
	private Transform  vippetCollider;
	
	private Transform  vippetCabellInitialTransform;
	
	
	
	
	public float turningTime;
	/// <summary>
	/// Time.time after which a running pet starts translating; set to now plus turningTime on
	/// entering RUNNING, so the pet turns before it moves.
	/// </summary>
	private float timeToRun;

	

	private GameObject turningTarget;
	private GameObject headTarget;
	
	private Transform  rayOrigin;
	
	//Sound
    public AudioClip selectVippetSound;
    public AudioClip chooseDirectionSound;
    public AudioClip runningSound;
	
	
	/// <summary>
	/// True from Select until IdlePosition finds the pet deselected; while true, IdlePosition
	/// handles name and card display instead of re-enabling the collider.
	/// </summary>
	public bool inFront = true;
	/// <summary>
	/// Guard so ShowOne and LoadFitxa run once per stay in front rather than every frame.
	/// </summary>
	public bool showingName = false;
	
	
	public VippetsNames vippetsNames;
	public FocoIlumina focoIlumina;
	public SelectVippetGo goBtnScript;
	
	public Transform selectedPos;
	
	
	public Fitxes fitxes;
	
	public virtual void Start ()
	{
		selected = false;
		
		
		vippetCos = transform.Find("VippetsCos").gameObject;
		vippetHead = transform.Find("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head");
		vippetCabell = transform.Find("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head/Cabell").gameObject;
		vippetCabellInitialTransform = vippetCabell.transform;
		
		target = transform.FindChild("Target").gameObject;
		target.name = transform.root.name + "TargetPosition";
		// Target takes the hall spot's x and z but keeps its own height.
		target.transform.position = new Vector3(selectionTargetPosition.transform.position.x, target.transform.position.y, selectionTargetPosition.transform.position.z);
		
		selectionTargetPosition.renderer.enabled = false;
		
		// Unparenting keeps the target fixed in world space while the pet moves toward it.
		target.transform.parent = null;
		
		target.renderer.enabled = false;
		
		turningTarget = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		turningTarget.name = transform.root.name + "TurningTarget";
		turningTarget.transform.position = transform.position + new Vector3(0,0,1);
		
		turningTarget.renderer.enabled = false;
		turningTarget.collider.enabled = false;
		
		
		headTarget = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		headTarget.name = transform.root.name + "HeadTarget";
		headTarget.transform.position = transform.position;
		headTarget.renderer.enabled = false;
		headTarget.collider.enabled = false;
		
		rayOrigin = transform.Find("RayOrigin");
		vippetCollider = transform.FindChild("Collider");
		
		inFront = false;
	
		
		// A zero or negative speed would not close on the target, so it falls back to 1.
		if(speed <= 0)
			speed = 1;
		
		
		vippetsNames = GameObject.Find("VippetsNames").GetComponent("VippetsNames") as VippetsNames;
		focoIlumina = GameObject.Find("Blob Light Projector").GetComponent("FocoIlumina") as FocoIlumina;
		goBtnScript = GameObject.Find("Go").GetComponent("SelectVippetGo") as SelectVippetGo;
		
		fitxes = GameObject.Find("Fitxes").GetComponent("Fitxes") as Fitxes;
		
		// Bark switches to the looping run sound only if the pet is already RUNNING 0.75 s after
		// start.
		StartCoroutine(Bark());
	}
	
	public virtual void LateUpdate ()
	{
		

		// Runs before the dispatch so the new state's animation is set up on the same frame the
		// state changed.
		SwitchAnimations();
		
		
		switch(vippetState)
		{
			case vippetStates.SELECTED:
				SelectedState();
				break;
			case vippetStates.IDLE:
				IdlePosition();
				break;
				
			case vippetStates.RUNNING:
				
				MoveToTarget();
				break;
		}
	}
	
	public virtual void SwitchAnimations ()
	{
		if(vippetState != lastState)
		{
			switch(vippetState)
			{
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
				
					vippetCos.animation["idle"].speed = 1f;
					vippetCabell.animation["Idle"].speed = 1;
					vippetCos.animation.CrossFade("idle", 0.5f);
					vippetCabell.animation.CrossFade("Idle", 0.5f);
				
					audio.Stop();
					break;
				case vippetStates.RUNNING:
				
					vippetCos.animation.CrossFade("Running", 0.5f);
					vippetCabell.animation.CrossFade("Running", 0.5f);
					// Delays forward movement in MoveToTarget by turningTime seconds after the
					// switch.
					timeToRun = Time.time + turningTime;
					break;
			}
			lastState = vippetState;
		}
		
	}
	
	
	public virtual void SelectedState ()
	{
		// Head target eases toward the camera at 5 × deltaTime per frame; the head bone then gets
		// a fixed euler offset added after LookAt.
		headTarget.transform.position = Vector3.Slerp(headTarget.transform.position, Camera.main.transform.position, 5 * Time.deltaTime);
		vippetHead.LookAt(headTarget.transform.position);
		vippetHead.transform.eulerAngles += new Vector3(0,-90,-90);
		
		// The collider is turned off while selected or running; only IdlePosition enables it
		// again, once the pet is no longer in front.
		vippetCollider.gameObject.collider.enabled = false;
	}
	
	public virtual IEnumerator Select (bool can) 
	{
		
		focoIlumina.focusTarget = transform;
		focoIlumina.Encen(true);
		
		vippetState = vippetStates.SELECTED;
		

		// Head target starts 10 units back in z from the pet before SelectedState moves it toward
		// the camera.
		headTarget.transform.localPosition = transform.localPosition - new Vector3(0,0,10);
		
		// Resetting both steering points to the pet makes the step forward below start from where
		// it stands.
		target.transform.position = transform.position;
		turningTarget.transform.position = transform.position;
		
		selected = true;
		
		
		//selectVippetSound
		audio.clip = selectVippetSound;
		audio.loop = false;
		audio.Play();
		
		inFront = true;
		yield return new WaitForSeconds(timeToStepForward);
		
		// The step is one unit along negative z; MoveToTarget drops back to IDLE within 0.3 units
		// of it.
		target.transform.position = target.transform.position - new Vector3(0,0,1);
		vippetState = vippetStates.RUNNING;
		
		//runningSound
		audio.clip = runningSound;
		audio.loop = true;
		audio.Play();
		
		// The wait scales with the name length: timeToStepForward 1.5 and a four-character name
		// give 1.5 × 4 / 3 = 2 seconds.
		yield return new WaitForSeconds(timeToStepForward * ((gameObject.name).Length)/3);
		
		goBtnScript.Show(can);
	}
	
	public virtual void Deselect ()
	{
		selected = false;
		// inFront stays true, so the next IdlePosition sees a deselected pet in front and sends it
		// back to its hall spot.
		vippetState = vippetStates.IDLE;
		
		goBtnScript.Show(false);
	}
	
	public virtual void MoveToTarget ()
	{
		vippetCollider.gameObject.collider.enabled = false;
		
		// turningTarget closes turningTime / 5 of the remaining gap each frame (turningTime 1
		// gives 20%), so the pet turns toward target gradually.
		turningTarget.transform.position = Vector3.Lerp(turningTarget.transform.position, target.transform.position, turningTime / 5);
		transform.LookAt(turningTarget.transform.position);
		
		if(Time.time > timeToRun)
		{		
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		
			switch(vippetState)
			{
				case vippetStates.RUNNING:
					// Within 0.3 units counts as arrival; IDLE then eases the pet the rest of the
					// way.
					if(Vector3.Distance(transform.position, target.transform.position) < 0.3f)
						vippetState = vippetStates.IDLE;
					break;
	
			}
		}		
		
	}
	
	public virtual void IdlePosition ()
	{
		if(inFront != true)
		{
			vippetCollider.gameObject.collider.enabled = true;
			
		}else{
			
			if(selected == false)
			{
				
				// Target returns to the hall spot; setting RUNNING below makes MoveToTarget walk
				// the pet there.
				target.transform.position = new Vector3(selectionTargetPosition.transform.position.x, target.transform.position.y, selectionTargetPosition.transform.position.z);
				
			
				inFront = false;
				showingName = false;

				
				fitxes.UnloadFitxa();
				vippetsNames.ShowAll(false);
			
			
				vippetState = vippetStates.RUNNING;
				

			}else{
				if(showingName == false)
				{
					vippetsNames.ShowOne(transform.gameObject.name);
					
					showingName = true;
					
					
					fitxes.LoadFitxa(transform.gameObject.name);
				}
			}
		}


		// Runs every IDLE frame whatever the branch above did: the pet eases toward target at 2 ×
		// deltaTime, then its yaw is forced to the hall spot's yaw.
		headTarget.transform.position = transform.position - new Vector3(0,0,10);
		transform.position = Vector3.Lerp(transform.position, target.transform.position, 2 * Time.deltaTime);
		
		turningTarget.transform.position = Vector3.Slerp(turningTarget.transform.position, target.transform.position - new Vector3(0,0,1), 2 * Time.deltaTime);
		transform.LookAt(turningTarget.transform.position);
		
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.y = selectionTargetPosition.gameObject.transform.eulerAngles.y;
		transform.eulerAngles = eulerAngles;
	}
	
	public virtual IEnumerator Bark ()
	{
        //chooseDirectionSound
        audio.loop = false;
        audio.clip = chooseDirectionSound;
        audio.Play();
        yield return new WaitForSeconds(0.75f);
        
		//runningSound, only for a pet that runs
		if(vippetState == vippetStates.RUNNING)
		{
			audio.clip = runningSound;
			audio.loop = true;
			audio.Play();
		}
	}
}
