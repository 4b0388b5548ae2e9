/*
 * Runs the bubbles game on the vippet stored under LastSelectedVippet. PeluqueriaCameraBehaviors
 * calls SetUp right after enabling this component. SetUp caches the pinta, espuma, animations and
 * face colliders and switches the music, and it must run before Update, which reads them every
 * frame. While the pointer is on the vippet, ObjectTap eases the pinta onto the surface, turns on
 * espuma, slows the idle animations and spawns bombollas; once input stops, RetornaPinta eases
 * them all back. Each frame the camera eases toward a pose offset from the vippet, and BackPressed
 * ends the game, undoes SetUp's changes and re-enables PeluqueriaCameraBehaviors.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PentinaVippet : MonoBehaviour
{
	public GameObject pinta;
	public float pintaSpeed;
	public float pintaRotationSpeed;
	public Vector3 pintaOriginalPosition;
	public Quaternion pintaOriginalRotation;
	public GameObject espuma;
	public GameObject trail;
	private Touch touch;
	public GameObject hitObject;
	private ScreenPrints sp;
	private Ray ray;
	private RaycastHit hit;
	private bool usedMouse;
	private GameObject gameCamera;
	/// <summary>
	/// True from press to release; Update returns the pinta only when this is false and no object
	/// is held as hit.
	/// </summary>
	public bool inputting;
	public PreparaVippetPerPentinar FCScript;
	public Transform cap;
	public GameObject vippet;
	public float topBombolles;
	private float bombollesRate;
	/// <summary>
	/// Time.time after which TreuBombolles may spawn the next bombolla.
	/// </summary>
	private float nextBombollaTime;
	private int currentBombolla;
	public Vector3 pentinantCameraPosition;
	public Vector3 pentinantDesfase;
	public float cameraSpeed;
	public Vector3 pentinantCameraRotation;
	public Vector3 initialRotation;
	public Vector3 pentinantRotation;
	public Animation pentinaAnimationVippet;
	public Animation pentinaAnimationCabell;
	public float animationBrakeSpeed;
	public GameObject bombollaPrefab;
	public GameObject bombollaClone;
	public FloatBombolla bombollaCloneScript;
	public Vector3 desfasePinta;
	public bool poppedBubble;
	public GameObject standingOnTop;
	public AudioClip pentinaMusic;
	public AudioClip peluqueriaMusic;
	/// <summary>
	/// Set by the constructor and on every enable, and cleared in BackPressed, so the camera stops
	/// easing while the game ends.
	/// </summary>
	public bool lerpCamera;
	
	public PentinaVippet()
	{
		lerpCamera = true;
	}
	
	public virtual void OnEnable()
	{
		lerpCamera = true;
	}
	
	public virtual void SetUp()
	{
		sp = GameObject.Find("ScreenPrints").GetComponent("ScreenPrints") as ScreenPrints;
		usedMouse = false;
		gameCamera = GameObject.Find("Main Camera");
		// Starting pose of the pinta, which RetornaPinta eases back to.
		pintaOriginalPosition = pinta.transform.position;
		pintaOriginalRotation = pinta.transform.rotation;
		espuma = pinta.transform.FindChild("Espuma").gameObject;
		espuma.particleEmitter.emit = false;
		FCScript = GameObject.Find("VippetFaceColliders").GetComponent("PreparaVippetPerPentinar") as PreparaVippetPerPentinar;
		cap = FCScript.cap;
		// Looked up by the stored name rather than taken from the other script's selection.
		vippet = GameObject.Find(PlayerPrefs.GetString("LastSelectedVippet"));
		FCScript.vippetAPentinar = vippet.name;
		FCScript.ColocaColliders();
		((PlayerData) GameObject.Find("PlayerData").GetComponent(typeof(PlayerData))).vippet = vippet.name;
		// Camera rotation at game start; each frame the target rotation is this plus
		// pentinantRotation.
		initialRotation = transform.eulerAngles;
		GameObject.Find(vippet.name + "TargetPosition").renderer.enabled = false;
		pentinaAnimationVippet = (Animation) vippet.transform.FindChild("VippetsCos").GetComponent(typeof(Animation));
		pentinaAnimationCabell = (Animation) vippet.transform.FindChild("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head/Cabell").GetComponent(typeof(Animation));
		// Turning off the vippet's own collider keeps rays from stopping on it; BackPressed turns
		// it on again.
		vippet.transform.FindChild("Collider").collider.enabled = false;
		poppedBubble = false;
		Camera.main.gameObject.audio.clip = pentinaMusic;
		Camera.main.gameObject.audio.Play();
		((VippetNeeds) vippet.GetComponent(typeof(VippetNeeds))).CoverNeed(2);
		((VippetNeeds) vippet.GetComponent(typeof(VippetNeeds))).HideNeeds();
		((MoveCameraHabitacio) GetComponent(typeof(MoveCameraHabitacio))).enabled = false;
	}
	
	public virtual void Update()
	{
		if (Input.touchCount > 0) {
			touch = Input.GetTouch(0);
			// Touch calls ObjectTap once, on the frame the finger goes down; hitObject then stays
			// set until release, which keeps the pinta from returning.
			if (touch.phase == TouchPhase.Began) {
				hitObject = null;
				ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
				if (Physics.Raycast(ray, out hit, 1000)) {
					hitObject = hit.collider.gameObject;
					ObjectTap(hitObject, hit.point);
				}
				inputting = true;
			}
			if (touch.phase == TouchPhase.Ended) {
				hitObject = null;
				inputting = false;
				poppedBubble = false;
			}
		}
		// The mouse instead raycasts and calls ObjectTap on every held frame, so the pinta follows
		// the cursor across the vippet.
		if (Input.GetMouseButton(0)) {
			usedMouse = true;
			hitObject = null;
			ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
			if (Physics.Raycast(ray, out hit, 1000)) {
				hitObject = hit.collider.gameObject;
				ObjectTap(hitObject, hit.point);
			}
			inputting = true;
		} else {
			if (usedMouse) {
				usedMouse = false;
				hitObject = null;
				inputting = false;
				poppedBubble = false;
			}
		}
		// With no hit and no input, the pinta and animations ease back one step each frame.
		if (hitObject == null && !inputting) RetornaPinta();
		pentinantCameraPosition = vippet.transform.position + pentinantDesfase;
		pentinantCameraRotation = initialRotation + pentinantRotation;
		if (lerpCamera) {
			// With t = Time.deltaTime * cameraSpeed, each frame closes that fraction of the
			// remaining gap: at 60 fps and cameraSpeed 3, t is 0.05, so 5% per frame, and a t of 1
			// or more snaps because Lerp clamps.
			transform.position = Vector3.Lerp(transform.position, pentinantCameraPosition, Time.deltaTime * cameraSpeed);
			transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, pentinantCameraRotation, Time.deltaTime * cameraSpeed);
		}
	}
	
	/// <summary>
	/// Acts on the hit collider's own tag, not its root's, and reads the point and normal from the
	/// hit field that Update's raycast set.
	/// </summary>
	public virtual void ObjectTap(GameObject obj, Vector3 point)
	{
		Quaternion pintaRotation = new Quaternion();
		if (obj != null) {
			if (obj.tag == "Vippet") {
				espuma.particleEmitter.emit = true;
				// Turns the pinta so its local right axis points along the surface normal.
				pintaRotation = Quaternion.FromToRotation(Vector3.right, hit.normal);
				// Position and rotation move toward the hit by Time.deltaTime times their speeds,
				// so the pinta trails the pointer instead of jumping to it.
				pinta.transform.position = Vector3.Lerp(pinta.transform.position, hit.point + desfasePinta, Time.deltaTime * pintaSpeed);
				pinta.transform.rotation = Quaternion.Slerp(pinta.transform.rotation, pintaRotation, Time.deltaTime * pintaRotationSpeed);
				// Both idle animations slow toward speed 0 while the pinta is on the vippet, and
				// RetornaPinta raises them back toward 1.
				pentinaAnimationVippet["idle"].speed = Mathf.Lerp(pentinaAnimationVippet["idle"].speed, 0, Time.deltaTime * animationBrakeSpeed);
				pentinaAnimationCabell["Idle"].speed = Mathf.Lerp(pentinaAnimationCabell["Idle"].speed, 0, Time.deltaTime * animationBrakeSpeed);
				TreuBombolles();
			}
			if (obj.tag == "TrailZone") trail.transform.position = Vector3.Lerp(trail.transform.position, hit.point, Time.deltaTime * pintaSpeed);
			if (obj.tag == "Bombolla") obj.SendMessage("Pop");
		}
	}
	
	public virtual void RetornaPinta()
	{
		espuma.particleEmitter.emit = false;
		pinta.transform.position = Vector3.Lerp(pinta.transform.position, pintaOriginalPosition, Time.deltaTime * pintaSpeed);
		pinta.transform.rotation = Quaternion.Slerp(pinta.transform.rotation, pintaOriginalRotation, Time.deltaTime * pintaSpeed);
		pentinaAnimationVippet["idle"].speed = Mathf.Lerp(pentinaAnimationVippet["idle"].speed, 1, Time.deltaTime * animationBrakeSpeed);
		pentinaAnimationCabell["Idle"].speed = Mathf.Lerp(pentinaAnimationCabell["Idle"].speed, 1, Time.deltaTime * animationBrakeSpeed);
	}
	
	/// <summary>
	/// Spawns at most one bombolla per call, only once Time.time passes nextBombollaTime, then
	/// schedules the next one 0.25 to 0.75 seconds later.
	/// </summary>
	public virtual void TreuBombolles()
	{
		if (Time.time > nextBombollaTime) {
			bombollaClone = (GameObject) Instantiate(bombollaPrefab);
			bombollaClone.transform.position = pinta.transform.position;
			float scale = Random.Range(0.5f, 1f);
			bombollaClone.transform.localScale = new Vector3(scale, scale, scale);
			GameObject bombollaGraph = bombollaClone.transform.FindChild("BombollaGraph").gameObject;
			// Larger bombollas idle slower: scale 0.5 gives speed 0.75, and scale 1 gives 0.5.
			bombollaGraph.animation["BombollaIdle"].speed = 1 - (bombollaClone.transform.localScale.x / 2);
			// Random.value lies between 0 and 1, so about 15% of bombollas receive ShowBitxu.
			if (Random.value > 0.85f) {
				print("Verd!");
				bombollaClone.SendMessage("ShowBitxu");
			}
			nextBombollaTime = Time.time + Random.Range(0.25f, 0.75f);
		}
	}
	
	/// <summary>
	/// The target marker is found first; disabling this component then stops Update, while this
	/// coroutine keeps running.
	/// </summary>
	public virtual IEnumerator BackPressed(PlayerData playerData)
	{
		GameObject vippetTarget = GameObject.Find(vippet.name + "TargetPosition");
		enabled = false;
		print("End BubblesGame");
		playerData.show = false;
		lerpCamera = false;
		PeluqueriaCameraBehaviors ps = (PeluqueriaCameraBehaviors) Camera.main.GetComponent("PeluqueriaCameraBehaviors");
		ps.enabled = true;
		// The camera target goes back to where PeluqueriaCameraBehaviors recorded its own position
		// at Start.
		GameObject.Find("TargetTransform").transform.position = ps.cameraStartPosition;
		PreparaVippetPerPentinar FCScript = (PreparaVippetPerPentinar) GameObject.Find("VippetFaceColliders").GetComponent("PreparaVippetPerPentinar");
		FCScript.TreuColliders();
		VippetInPelu vs = (VippetInPelu) vippet.GetComponent("VippetInPelu");
		// The vippet's target marker returns to vippetStartPosition and is shown again, undoing
		// what SetUp hid.
		vippetTarget.transform.position = vs.vippetStartPosition;
		vippetTarget.renderer.enabled = true;
		((CapsuleCollider) vippet.transform.FindChild("Collider").GetComponent(typeof(CapsuleCollider))).enabled = true;
		Camera.main.gameObject.audio.clip = peluqueriaMusic;
		Camera.main.gameObject.audio.Play();
		// After 0.05 seconds camera movement resumes and the standing spot is closed and marked
		// empty; PeluqueriaCameraBehaviors.BackPressed turns that collider back on one second
		// after it starts.
		yield return new WaitForSeconds(0.05f);
		((MoveCameraHabitacio) GetComponent(typeof(MoveCameraHabitacio))).enabled = true;
		standingOnTop.collider.enabled = false;
		((StopVippet) standingOnTop.GetComponent(typeof(StopVippet))).hasVippet = false;
		((MoveCameraHabitacio) GetComponent(typeof(MoveCameraHabitacio))).enabled = true;
	}
}
