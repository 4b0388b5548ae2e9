/*
 * Turns taps and mouse clicks in the street scene into commands for the selected vippet, and
 * places the last selected vippet and the camera when the scene starts. Start is a coroutine: it
 * finds scene objects by name, moves the vippet to a spawn point chosen by the "LastScene"
 * preference, waits one frame, then lines the MoveStreetCamera target and the camera up on that
 * spawn point's x. Update raycasts at press and at release, for touch and for mouse, and calls
 * ObjectTap only when both rays hit the same GameObject. ObjectTap either selects a vippet or,
 * when one is selected, sends it to a floor point or to a building's "Entrada" child.
 */
using Boo.Lang;
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class StreetCameraBehaviors : MonoBehaviour
{
	public GameObject selectedVippet;
	private Touch touch;
	private GameObject firstTapObject;
	private GameObject lastTapObject;
	private GameObject firstMouseObject;
	private GameObject lastMouseObject;
	private ScreenPrints sp;
	private Ray ray;
	private RaycastHit hit;
	private bool usedMouse;
	private VippetInCity vs;
	public GameObject gameCamera;
	public Vector3 tapCameraPosition;
	public Vector3 releaseCameraPosition;
	public float cameraDistance;
	public GameObject loadingPrefab;
	public GameObject loading;
	public Loading loadingScript;
	public GameObject lastSelectedVippet;
	public VippetInCity lastSelectedVippetScript;
	public GameObject lastSelectedVippetTarget;
	public GameObject lastSelectedVippetSpawnPoint;
	public PlayerData playerData;

	public virtual IEnumerator Start()
	{
		sp = GameObject.Find("ScreenPrints").GetComponent("ScreenPrints") as ScreenPrints;
		usedMouse = false;
		gameCamera = GameObject.Find("Main Camera");
		loading = (GameObject) Instantiate(loadingPrefab);
		loadingScript = loading.GetComponent("Loading") as Loading;
		loadingScript.SetVisible(false);
		loading.name = "Loading";
		// The stored preference is a GameObject name, so it must match a scene object's name
		// exactly.
		lastSelectedVippet = GameObject.Find(PlayerPrefs.GetString("LastSelectedVippet"));
		lastSelectedVippetScript = lastSelectedVippet.GetComponent("VippetInCity") as VippetInCity;
		lastSelectedVippetScript.vippetState = vippetStates.IDLE;
		string last = PlayerPrefs.GetString("LastScene");
		// Only these three scene names choose a spawn point.
		if (last == "VippetSelection") lastSelectedVippetSpawnPoint = GameObject.Find("LastSelectedVippetSpawnPointVippetSelection");
		else if (last == "Habitacio") lastSelectedVippetSpawnPoint = GameObject.Find("LastSelectedVippetSpawnPointHabitacio");
		else if (last == "Peluqueria") lastSelectedVippetSpawnPoint = GameObject.Find("LastSelectedVippetSpawnPointPeluqueria");
		// The spawn point's renderer is hidden, so only its position is used.
		lastSelectedVippetSpawnPoint.renderer.enabled = false;
		// Only x and z are copied, so the vippet keeps its own height; each component goes through
		// a local copy because transform.position returns a Vector3 value.
		Vector3 vippetPosition = lastSelectedVippet.transform.position;
		vippetPosition.x = lastSelectedVippetSpawnPoint.transform.position.x;
		lastSelectedVippet.transform.position = vippetPosition;
		vippetPosition = lastSelectedVippet.transform.position;
		vippetPosition.z = lastSelectedVippetSpawnPoint.transform.position.z;
		lastSelectedVippet.transform.position = vippetPosition;
		lastSelectedVippet.transform.eulerAngles = Vector3.zero;
		yield return null;
		// Only x follows the spawn point, for both the camera target and the camera; their y and z
		// keep their scene values.
		Vector3 targetPosition = ((MoveStreetCamera) GetComponent(typeof(MoveStreetCamera))).targetTransform.transform.position;
		targetPosition.x = lastSelectedVippetSpawnPoint.transform.position.x;
		((MoveStreetCamera) GetComponent(typeof(MoveStreetCamera))).targetTransform.transform.position = targetPosition;
		Vector3 cameraPosition = gameCamera.transform.position;
		cameraPosition.x = lastSelectedVippetSpawnPoint.transform.position.x;
		gameCamera.transform.position = cameraPosition;
		// Putting the movement target on the vippet's own position keeps the target and the vippet
		// together at the spawn point.
		lastSelectedVippetTarget = lastSelectedVippetScript.target;
		lastSelectedVippetTarget.transform.position = lastSelectedVippet.transform.position;
		playerData = GameObject.Find("PlayerData").GetComponent("PlayerData") as PlayerData;
		playerData.show = false;
	}

	public virtual void Update()
	{
		// Touch is ignored while time is paused (timeScale zero or below), and only the first
		// touch is read.
		if (Input.touchCount > 0 && !(Time.timeScale <= 0))
		{
			touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				firstTapObject = null;
				tapCameraPosition = gameCamera.transform.position;
				// Rays come from the Camera on this GameObject, while the drag test reads
				// positions from gameCamera.
				ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
				if (Physics.Raycast(ray, out hit, 1000)) firstTapObject = hit.collider.gameObject;
			}
			if (touch.phase == TouchPhase.Ended)
			{
				releaseCameraPosition = gameCamera.transform.position;
				// This is how far the camera moved between press and release; ObjectTap ignores
				// floor taps when it is 0.01 or more, so dragging the view doesn't move the
				// vippet.
				cameraDistance = Vector3.Distance(tapCameraPosition, releaseCameraPosition);
				lastTapObject = null;
				ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
				if (Physics.Raycast(ray, out hit, 1000)) {
					lastTapObject = hit.collider.gameObject;
					// A tap counts only when the press and release rays hit the same GameObject;
					// releasing over empty space or over another object does nothing.
					if (firstTapObject == lastTapObject) ObjectTap(lastTapObject, hit.point);
				}
			}
		}
		// The first object and camera position are taken on the first held frame.
		if (Input.GetMouseButton(0) && !(Time.timeScale <= 0) && !usedMouse)
		{
			tapCameraPosition = gameCamera.transform.position;
			usedMouse = true;
			firstMouseObject = null;
			ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
			if (Physics.Raycast(ray, out hit, 1000)) firstMouseObject = hit.collider.gameObject;
		}
		else if (usedMouse && !(Input.GetMouseButton(0) && !(Time.timeScale <= 0)))
		{
			releaseCameraPosition = gameCamera.transform.position;
			cameraDistance = Vector3.Distance(tapCameraPosition, releaseCameraPosition);
			usedMouse = false;
			lastMouseObject = null;
			ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
			if (Physics.Raycast(ray, out hit, 1000)) 
			{
				lastMouseObject = hit.collider.gameObject;
				if (firstMouseObject == lastMouseObject) ObjectTap(lastMouseObject, hit.point);
			}
		}
	}

	public virtual void ObjectTap(GameObject obj, Vector3 point)
	{
		// Checks use the hierarchy root, so a hit on any child collider counts as a hit on the
		// whole vippet or building.
		GameObject root = obj.gameObject.transform.root.gameObject;
		if (root.tag == "Vippet")
		{
			// The previous vippet is deselected first; tapping the same vippet again deselects it
			// and then selects it again.
			if (selectedVippet)
			{
				vs = selectedVippet.GetComponent("VippetInCity") as VippetInCity;
				vs.Deselect();
			}
			selectedVippet = root;
			vs = selectedVippet.GetComponent("VippetInCity") as VippetInCity;
			vs.Select();
		}
		else if (selectedVippet) {
			string name = root.name;
			if (name == "TouchFloor") {
				if (cameraDistance >= 0.01f) return;
				// The target is the release ray's hit point, so the vippet runs to where the tap
				// landed, for example a hit at (3, 0, 7) sends it to (3, 0, 7).
				vs.target.transform.position = new Vector3(hit.point.x, hit.point.y, hit.point.z);
				vs.vippetState = vippetStates.RUNNING;
				vs.StartCoroutine(vs.Bark());
			} else if (name == "Peluqueria") {
				Vector3 targetPosition = vs.target.transform.position;
				// The target takes x and z from the building's "Entrada" child and keeps its own
				// y, and the building is stored on the vippet with the GOINGTOBUILDING state.
				targetPosition.x = root.transform.FindChild("Entrada").position.x;
				vs.target.transform.position = targetPosition;
				targetPosition = vs.target.transform.position;
				targetPosition.z = root.transform.FindChild("Entrada").position.z;
				vs.target.transform.position = targetPosition;
				vs.building = root;
				vs.vippetState = vippetStates.GOINGTOBUILDING;
				vs.StartCoroutine(vs.Bark());
			} else if (name == "Mansion") {
				Vector3 targetPosition = vs.target.transform.position;
				targetPosition.x = root.transform.FindChild("Entrada").position.x;
				vs.target.transform.position = targetPosition;
				targetPosition = vs.target.transform.position;
				targetPosition.z = root.transform.FindChild("Entrada").position.z;
				vs.target.transform.position = targetPosition;
				vs.building = root;
				vs.vippetState = vippetStates.GOINGTOBUILDING;
				vs.StartCoroutine(vs.Bark());
			} else if (name == "Carrer") {
				Vector3 targetPosition = vs.target.transform.position;
				targetPosition.x = root.transform.FindChild("Entrada").position.x;
				vs.target.transform.position = targetPosition;
				targetPosition = vs.target.transform.position;
				targetPosition.z = root.transform.FindChild("Entrada").position.z;
				vs.target.transform.position = targetPosition;
				vs.building = root;
				vs.vippetState = vippetStates.GOINGTOBUILDING;
				vs.StartCoroutine(vs.Bark());
			}
		}
	}
}
