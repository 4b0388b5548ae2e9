/*
 * Turns taps and mouse clicks on the room camera into selections and commands for a vippet. Update
 * raycasts at press and at release and calls ObjectTap only when both hit the same collider,
 * recording how far the camera moved in between. ObjectTap selects a root object tagged Vippet, or
 * sends the selected one to a spot chosen by the tapped object's name through its
 * VippetInHabitacio component. Input is ignored while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HabitacioCameraBehaviors : MonoBehaviour
{
	public GameObject selectedVippet;

	public float cameraSpeed;

	Touch touch;

	GameObject firstTapObject;

	GameObject lastTapObject;

	GameObject firstMouseObject;

	GameObject lastMouseObject;

	ScreenPrints sp;

	Ray ray;

	RaycastHit hit;

	bool usedMouse;

	/// <summary>
	/// Cached at selection time; the command branches of ObjectTap act on this component.
	/// </summary>
	VippetInHabitacio vs;

	public GameObject gameCamera;

	public Vector3 tapCameraPosition;

	public Vector3 releaseCameraPosition;

	public float cameraDistance;

	public Vector3 cameraStartPosition;

	public GameObject loadingPrefab;

	public GameObject loading;

	public Loading loadingScript;

	public GameObject pauseWindow;

	public PauseWindow pauseWindowScript;

	public PentinaVippet pentinaVippet;

	public GameObject pd;

	public PlayerData pdScript;

	public virtual void  Start ()
	{
		usedMouse = false;
		gameCamera = Camera.main.gameObject;
		// The loading object is created hidden and renamed so it can be found as Loading.
		loading = (GameObject) Instantiate (loadingPrefab);
		loadingScript = loading.GetComponent ("Loading") as Loading;
		loadingScript.SetVisible (false);
		loading.name = "Loading";
		pauseWindow = GameObject.Find ("PauseWindow");
		if (pauseWindow) {
			pauseWindowScript = pauseWindow.GetComponent ("PauseWindow") as PauseWindow;
			pauseWindowScript.showButton = true;
		}
		pentinaVippet = GetComponent ("PentinaVippet") as PentinaVippet;
		pd = GameObject.Find ("PlayerData");
		if (pd)
			pdScript = pd.GetComponent ("PlayerData") as PlayerData;
		cameraStartPosition = transform.position;
	}

	public virtual void  Update ()
	{
		// Only the first touch is read.
		if (Input.touchCount > 0 && Time.timeScale > 0) {
			touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {
				firstTapObject = null;
				tapCameraPosition = gameCamera.transform.position;
				ray = camera.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, 0));
				Debug.DrawRay (ray.origin, ray.direction * 1000, Color.yellow);
				if (Physics.Raycast (ray, out hit, 1000))
					firstTapObject = hit.collider.gameObject;
			}
			if (touch.phase == TouchPhase.Ended) {
				releaseCameraPosition = gameCamera.transform.position;
				// The camera distance over the press lets ObjectTap tell a tap from a camera drag.
				cameraDistance = Vector3.Distance (tapCameraPosition, releaseCameraPosition);
				lastTapObject = null;
				ray = camera.ScreenPointToRay (new Vector3 (touch.position.x, touch.position.y, 0));
				Debug.DrawRay (ray.origin, ray.direction * 1000, Color.yellow);
				if (Physics.Raycast (ray, out hit, 1000)) {
					lastTapObject = hit.collider.gameObject;
					if (firstTapObject == lastTapObject)
						ObjectTap (lastTapObject, hit.point);
				}
			}
		}
		// The press object and camera position are taken on the first held frame.
		if (Input.GetMouseButton (0) && Time.timeScale > 0 && !usedMouse) {
			tapCameraPosition = gameCamera.transform.position;
			usedMouse = true;
			firstMouseObject = null;
			ray = camera.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Debug.DrawRay (ray.origin, ray.direction * 1000, Color.yellow);
			if (Physics.Raycast (ray, out hit, 1000))
				firstMouseObject = hit.collider.gameObject;
		} else if (usedMouse && !(Input.GetMouseButton (0) && Time.timeScale > 0)) {
			releaseCameraPosition = gameCamera.transform.position;
			cameraDistance = Vector3.Distance (tapCameraPosition, releaseCameraPosition);
			usedMouse = false;
			lastMouseObject = null;
			ray = camera.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			Debug.DrawRay (ray.origin, ray.direction * 1000, Color.yellow);
			if (Physics.Raycast (ray, out hit, 1000)) {
				lastMouseObject = hit.collider.gameObject;
				if (firstMouseObject == lastMouseObject)
					ObjectTap (lastMouseObject, hit.point);
			}
		}
	}

	public virtual void  LateUpdate ()
	{
	}

	public virtual void  ObjectTap (GameObject obj, Vector3 point)
	{
		// Commands key on the root of the hit collider, so tapping any child part counts as the
		// whole object.
		GameObject thisObject = obj.gameObject.transform.root.gameObject;
		if (thisObject.tag == "Vippet") {
			// The previous vippet is deselected before the new one is selected, so this code keeps
			// at most one selected.
			if (selectedVippet) {
				vs = selectedVippet.GetComponent ("VippetInHabitacio") as VippetInHabitacio;
				vs.Deselect ();
			}
			selectedVippet = thisObject;
			vs = selectedVippet.GetComponent ("VippetInHabitacio") as VippetInHabitacio;
			vs.Select ();
			if (pd)
				pdScript.vippet = thisObject.name;
		} else if (selectedVippet) {
			print (thisObject.name);
			string objectName = thisObject.name;
			if (objectName == "TouchFloor") {
				// A floor tap moves the vippet only if the camera moved less than 0.01 units
				// between press and release; dragging the view leaves it where it is.
				if (cameraDistance < 0.01f) {
					// hit is the field filled by the release raycast, so this equals the point
					// argument.
					vs.target.transform.position = new Vector3 (hit.point.x, hit.point.y, hit.point.z);
					vs.vippetState = vippetStates.RUNNING;
					vs.BeNormal ();
					vs.StartCoroutine_Auto (vs.Bark ());
				}
			} else if (objectName == "StandingOnTop") {
				vs.target.transform.position = thisObject.transform.position;
				vs.vippetState = vippetStates.RUNNING;
				vs.StartCoroutine_Auto (vs.Bark ());
			} else if (objectName == "BolDeMenjar") {
				// The food bowl target is one unit toward negative z from the bowl.
				vs.target.transform.position = thisObject.transform.position - new Vector3 (0, 0, 1);
				vs.vippetState = vippetStates.GOINGTOEAT;
				vs.StartCoroutine_Auto (vs.Bark ());
			} else if (objectName == "ColliderLlit") {
				vs.target.transform.position = thisObject.transform.position;
				vs.vippetState = vippetStates.GOINGTOSLEEP;
				vs.StartCoroutine_Auto (vs.Bark ());
			} else if (objectName == "MoblesComuns") {
				vs.target.transform.position = new Vector3 (hit.point.x, hit.point.y, hit.point.z);
				vs.vippetState = vippetStates.RUNNING;
				vs.StartCoroutine_Auto (vs.Bark ());
			} else if (objectName == "sortida") {
				((StopVippetEnHabitacio) GameObject.Find ("sortida").GetComponent (typeof(StopVippetEnHabitacio))).canLoad = true;
				vs.target.transform.position = new Vector3 (hit.point.x, hit.point.y, hit.point.z);
				vs.vippetState = vippetStates.RUNNING;
				vs.StartCoroutine_Auto (vs.Bark ());
			}
		}
	}

	public virtual IEnumerator  BackPressed (PlayerData playerData)
	{
		// Only waits three seconds; nothing else happens.
		yield return new WaitForSeconds (3);
	}

	public virtual void  Main ()
	{
	}
}
