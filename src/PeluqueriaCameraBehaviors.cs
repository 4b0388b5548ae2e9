/*
 * Drives input for the main camera: on start it places the vippet named under LastSelectedVippet
 * at the spawn point, then turns taps and clicks into ObjectTap calls that select a vippet, send
 * the selected one somewhere, or start the bubbles game. A tap counts only when the press and
 * release rays hit the same collider. Update also measures how far the camera moved during the
 * press into cameraDistance, which ObjectTap reads to tell a floor tap from a drag. Starting the
 * bubbles game hands control to PentinaVippet: it enables that component, calls its SetUp and
 * disables this one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PeluqueriaCameraBehaviors : MonoBehaviour
{	
	/// <summary>
	/// Root object of the selected vippet; Start assigns it half a second after placing the vippet,
	/// and while it is null ObjectTap ignores every tap that is not on a vippet.
	/// </summary>
	public GameObject selectedVippet;
	public float cameraSpeed;
	private Touch touch;
	private GameObject firstTapObject;
	private GameObject lastTapObject;
	private GameObject firstMouseObject;
	private GameObject lastMouseObject;
	private ScreenPrints sp;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// True from the first frame the left button is held until the release frame, so each click
	/// records its press only once.
	/// </summary>
	private bool usedMouse;
	private VippetInPelu vs;
	public GameObject gameCamera;
	public Vector3 tapCameraPosition;
	public Vector3 releaseCameraPosition;
	/// <summary>
	/// Distance the camera moved between press and release; ObjectTap compares it with 0.01 before
	/// accepting a floor tap.
	/// </summary>
	public float cameraDistance;
	/// <summary>
	/// Recorded at Start; PentinaVippet.BackPressed moves TargetTransform back to this position
	/// when the bubbles game ends.
	/// </summary>
	public Vector3 cameraStartPosition;
	public GameObject loadingPrefab;
	public GameObject loading;
	public Loading loadingScript;
	public GameObject pauseWindow;
	public PauseWindow pauseWindowScript;
	public PentinaVippet pentinaVippet;
	public PreparaVippetPerPentinar FCScript;
	public GameObject pd;
	public PlayerData pdScript;
	public GameObject standingOnTop;
	public MoveCameraHabitacio moveCamera;
	
	/// <summary>
	/// Runs as a coroutine: the setup above the first yield happens at once, the vippet placement
	/// happens one frame later, and the vippet becomes the selection only after a further 0.5
	/// seconds.
	/// </summary>
	public virtual IEnumerator Start()
	{
		sp = GameObject.Find("ScreenPrints").GetComponent("ScreenPrints") as ScreenPrints;
		usedMouse = false;
		gameCamera = GameObject.Find("Main Camera");
		loading = (GameObject) Instantiate(loadingPrefab);
		loadingScript = loading.GetComponent("Loading") as Loading;
		loadingScript.SetVisible(false);
		loading.name = "Loading";
		pauseWindow = GameObject.Find("PauseWindow");
		if (pauseWindow) {
			pauseWindowScript = pauseWindow.GetComponent("PauseWindow") as PauseWindow;
			pauseWindowScript.showButton = true;
		}
		pentinaVippet = GetComponent("PentinaVippet") as PentinaVippet;
		moveCamera = (MoveCameraHabitacio) GetComponent(typeof(MoveCameraHabitacio));
		pd = GameObject.Find("PlayerData");
		if (pd) pdScript = pd.GetComponent("PlayerData") as PlayerData;
		cameraStartPosition = transform.position;
		standingOnTop.collider.enabled = true;
		yield return null;
		// The vippet is looked up by the name stored under LastSelectedVippet, and the lines below
		// dereference the result without a check.
		GameObject lastVippet = GameObject.Find(PlayerPrefs.GetString("LastSelectedVippet"));
		lastVippet.transform.position = GameObject.Find("SpawnPoint").transform.position;
		((VippetInPelu) lastVippet.GetComponent(typeof(VippetInPelu))).target.transform.position = lastVippet.transform.position;
		((VippetInPelu) lastVippet.GetComponent(typeof(VippetInPelu))).vippetState = vippetStates.IDLE;
		lastVippet.transform.eulerAngles = new Vector3(0, 330, 0);
		yield return new WaitForSeconds(0.5f);
		selectedVippet = lastVippet;
	}
	
	public virtual void Update()
	{
		// Only the first touch is read, and no touch is read while Time.timeScale is 0.
		if (Input.touchCount > 0 && Time.timeScale > 0) {
			touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				firstTapObject = null;
				// Camera position at press, compared with the release position to get
				// cameraDistance.
				tapCameraPosition = gameCamera.transform.position;
				ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
				if (Physics.Raycast(ray, out hit, 1000)) firstTapObject = hit.collider.gameObject;
			}
			if (touch.phase == TouchPhase.Ended) {
				releaseCameraPosition = gameCamera.transform.position;
				cameraDistance = Vector3.Distance(tapCameraPosition, releaseCameraPosition);
				lastTapObject = null;
				ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
				if (Physics.Raycast(ray, out hit, 1000)) {
					lastTapObject = hit.collider.gameObject;
					// Pressing on the floor and releasing on a vippet hits two different
					// colliders, so nothing happens.
					if (firstTapObject == lastTapObject) ObjectTap(lastTapObject, hit.point);
				}
			}
		}
		// The mouse path mirrors the touch path; this branch runs only on the first held frame,
		// because it sets usedMouse.
		if (Input.GetMouseButton(0) && Time.timeScale > 0 && !usedMouse) {
			// The press position is taken on the first held frame, so the distance on release
			// covers the whole drag.
			tapCameraPosition = gameCamera.transform.position;
			usedMouse = true;
			firstMouseObject = null;
			ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
			if (Physics.Raycast(ray, out hit, 1000)) firstMouseObject = hit.collider.gameObject;
		} else if (!(Input.GetMouseButton(0) && Time.timeScale > 0)) {
			if (usedMouse) {
				releaseCameraPosition = gameCamera.transform.position;
				cameraDistance = Vector3.Distance(tapCameraPosition, releaseCameraPosition);
				usedMouse = false;
				lastMouseObject = null;
				ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
				if (Physics.Raycast(ray, out hit, 1000)) {
					lastMouseObject = hit.collider.gameObject;
					if (firstMouseObject == lastMouseObject) ObjectTap(lastMouseObject, hit.point);
				}
			}
		}
	}
	
	public virtual void LateUpdate()
	{	}
	
	/// <summary>
	/// Decides by the hit collider's root object: a root tagged Vippet becomes the selection, and
	/// any other root is matched by name, but only when a vippet is already selected. Positions
	/// come from the hit field that Update's raycast set just before the call.
	/// </summary>
	public virtual void ObjectTap(GameObject obj, Vector3 point)
	{
		string tag = obj.gameObject.transform.root.gameObject.tag;
		if (tag == "Vippet") {
			if (selectedVippet) {
				vs = selectedVippet.GetComponent("VippetInPelu") as VippetInPelu;
				vs.Deselect();
			}
			selectedVippet = obj.gameObject.transform.root.gameObject;
			vs = selectedVippet.GetComponent("VippetInPelu") as VippetInPelu;
			vs.Select();
			// The face-collider script is pointed at the new vippet and rebuilds its colliders for
			// it.
			FCScript.vippet = obj.gameObject.transform.root.gameObject;
			FCScript.vippetAPentinar = obj.gameObject.transform.root.name;
			FCScript.ColocaColliders();
			if (pd) pdScript.vippet = obj.gameObject.transform.root.name;
		} else {
			if (selectedVippet != null) {
				vs = selectedVippet.GetComponent("VippetInPelu") as VippetInPelu;
				vs.Select();
				switch (obj.gameObject.transform.root.name) {
					case "TouchFloor":
					{
						// A floor tap moves the vippet only if the camera moved under 0.01 units;
						// a press that ends with the camera 2 units away is ignored.
						if (cameraDistance < 0.01f) {
							vs.target.transform.position = new Vector3(hit.point.x, hit.point.y, hit.point.z);
							vs.vippetState = vippetStates.RUNNING;
							vs.StartCoroutine(vs.Bark());
						}
						break;
					}
					case "StandingOnTop":
					{
						StopVippet so = null;
						// A free spot receives the selected vippet; an occupied one moves the
						// selection to the vippet standing there, reached through the spot's
						// vipScript.
						if (!((StopVippet) obj.gameObject.transform.root.GetComponent(typeof(StopVippet))).hasVippet) {
							vs.target.transform.position = obj.gameObject.transform.root.position;
							vs.vippetState = vippetStates.RUNNING;
							vs.StartCoroutine(vs.Bark());
						} else {
							if (selectedVippet) {
								print("Deselecciono");
								vs = selectedVippet.GetComponent("VippetInPelu") as VippetInPelu;
								vs.Deselect();
							}
							so = (StopVippet) obj.gameObject.transform.root.GetComponent(typeof(StopVippet));
							so.vipScript.Select();
							vs = (VippetInPelu) so.vipScript.gameObject.GetComponent(typeof(VippetInPelu));
							selectedVippet = so.vipScript.gameObject;
						}
						break;
					}
					case "3DButton":
					{
						print("Start BubblesGame");
						// The button hides itself and shows its OptimalPlane child, PlayerData
						// gets its show flags and this object as caller, and control then passes
						// to PentinaVippet.
						obj.gameObject.transform.root.collider.enabled = false;
						obj.gameObject.transform.root.renderer.enabled = false;
						obj.gameObject.transform.root.FindChild("OptimalPlane").renderer.enabled = true;
						if (pd) pdScript.show = true;
						if (pd) pdScript.showBack = true;
						if (pd) pdScript.showCountDown = true;
						if (pd) pdScript.caller = gameObject;
						moveCamera.enabled = false;
						pentinaVippet.enabled = true;
						pentinaVippet.SetUp();
						standingOnTop.collider.enabled = false;
						vs = selectedVippet.GetComponent("VippetInPelu") as VippetInPelu;
						vs.Deselect();
						// Disabling this component stops Update, so taps no longer reach ObjectTap
						// until PentinaVippet.BackPressed enables it again.
						enabled = false;
						break;
					}
					case "ExitButton":
					{
						((LoadLevelDelayed) obj.gameObject.transform.root.GetComponent(typeof(LoadLevelDelayed))).canLoad = true;
						// The vippet walks to the exit's x and z at the tapped height and enters
						// EXITING, after the exit is allowed to load its level.
						vs.target.transform.position = new Vector3(obj.gameObject.transform.root.position.x, hit.point.y, obj.gameObject.transform.root.position.z);
						vs.vippetState = vippetStates.EXITING;
						vs.StartCoroutine(vs.Bark());
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// After one second it turns the standing spot collider back on and hides the 3DButton's
	/// OptimalPlane, then hides the plane again one second later.
	/// </summary>
	public virtual IEnumerator BackPressed(PlayerData playerData)
	{
		yield return new WaitForSeconds(1);
		standingOnTop.collider.enabled = true;
		GameObject.Find("3DButton").transform.FindChild("OptimalPlane").renderer.enabled = false;
		yield return new WaitForSeconds(1);
		GameObject.Find("3DButton").transform.FindChild("OptimalPlane").renderer.enabled = false;
	}
}
