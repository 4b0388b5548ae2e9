/*
 * Turns taps and left mouse clicks in the character-selection scene into actions. It raycasts on
 * press and on release, and only when both hits are the same collider does ObjectTap run.
 * ObjectTap works on the hit object's root: roots tagged Vippet get selected, two named roots are
 * locked behind stored point totals for the current player slot, and a root named GoHolder saves
 * the choice and starts loading the "Street" scene. Start finds the shared scene objects and
 * creates a hidden loading object. Input is ignored while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SelectVippetCameraBehaviors : MonoBehaviour{
	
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
	
	private VippetInSelectionHall vs;
	
	public GameObject gameCamera;
	public Vector3 tapCameraPosition;
	public Vector3 releaseCameraPosition;
	public float cameraDistance;
	
	public SelectVippetGo goBtnScript;
	public PauseWindow pauseWindow;
	
	public GameObject loadingPrefab;
	public GameObject loading;
	public Loading loadingScript;
	
	public GameObject vippet;
	
	public Fitxes fitxes;
	
	public GameObject pd;
	public PlayerData pdScript;
	
	public VippetsNames vippetsNames;
	public bool canSelect=true;

	// Use this for initialization
	public virtual void  Start (){
			vippetsNames = GameObject.Find("VippetsNames").GetComponent("VippetsNames") as VippetsNames;	
		
		sp = GameObject.Find("ScreenPrints").GetComponent("ScreenPrints") as ScreenPrints;
		usedMouse = false;
		gameCamera = GameObject.Find ("Main Camera");
		goBtnScript = GameObject.Find("Go").GetComponent("SelectVippetGo") as SelectVippetGo;
		if(GameObject.Find("PauseWindow")) {
			pauseWindow = GameObject.Find("PauseWindow").GetComponent("PauseWindow") as PauseWindow;
			pauseWindow.showButton = true;
		}
		
		// The loading object starts inactive and is only activated when GoHolder is tapped.
		loading = (GameObject)Object.Instantiate(loadingPrefab);
		if(loading){
			loading.SetActiveRecursively(false);
			loadingScript = loading.GetComponent("Loading") as Loading;
		}
		
		fitxes = GameObject.Find("Fitxes").GetComponent("Fitxes") as Fitxes;
		
		pd = GameObject.Find("PlayerData");
		// pdScript stays null when no PlayerData object exists, yet ObjectTap reads
		// pdScript.numPlayer and sets pdScript.vippet.
		if(pd) pdScript = pd.GetComponent("PlayerData") as PlayerData;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		//For iOS/Android
		if(Input.touchCount > 0 && Time.timeScale > 0){
				// Only the first touch is tracked.
				touch = Input.GetTouch(0);
			//Began Touch
			if(touch.phase == TouchPhase.Began){
				firstTapObject = null;
				// The camera position is saved at press so its distance on release can be
				// measured. The tap decision below does not use that distance.
				tapCameraPosition = gameCamera.transform.position;
				
				// Rays come from this component's camera, not from gameCamera, and reach at most
				// 1000 units.
				ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				Debug.DrawRay(ray.origin, ray.direction*1000, Color.yellow);
				if(Physics.Raycast(ray, out hit, 1000)){
					firstTapObject = hit.collider.gameObject;
				}
			}
			//Release Touch			
			if(touch.phase == TouchPhase.Ended){
				releaseCameraPosition = gameCamera.transform.position;
				cameraDistance = Vector3.Distance(tapCameraPosition, releaseCameraPosition);
				
				lastTapObject = null;
				ray = camera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				Debug.DrawRay(ray.origin, ray.direction*1000, Color.yellow);
				if(Physics.Raycast(ray, out hit, 1000)){
					// A tap counts only when press and release hit the same collider's object, so
					// a drag that ends on another object does nothing.
					lastTapObject = hit.collider.gameObject;
					
					//launch event
					if(firstTapObject == lastTapObject)	StartCoroutine(ObjectTap(lastTapObject, hit.point));
				}
			}
		}
		
		//For Editor
		if(Input.GetMouseButton(0) && Time.timeScale > 0 && !usedMouse){
			tapCameraPosition = gameCamera.transform.position;
			usedMouse = true;
			firstMouseObject = null;

			ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Debug.DrawRay(ray.origin, ray.direction*1000, Color.yellow);
			if(Physics.Raycast(ray, out hit, 1000)){
				firstMouseObject = hit.collider.gameObject;
			
			}
		}else if(usedMouse && !(Input.GetMouseButton(0) && Time.timeScale > 0)){
				releaseCameraPosition = gameCamera.transform.position;
				cameraDistance = Vector3.Distance(tapCameraPosition, releaseCameraPosition);
				usedMouse = false;
				lastMouseObject = null;
				ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				Debug.DrawRay(ray.origin, ray.direction*1000, Color.yellow);
				if(Physics.Raycast(ray, out hit, 1000)){
					// Same rule as touch: the object hit on release must match the one hit on
					// press.
					lastMouseObject = hit.collider.gameObject;
					
					//launch event
					if(firstMouseObject == lastMouseObject) StartCoroutine(ObjectTap(lastMouseObject, hit.point));
				}	
		}
		
	}
	
	public virtual IEnumerator  ObjectTap ( GameObject obj ,   Vector3 point  ){
		// Uses the hierarchy root, so a collider on any child part selects the whole character.
		GameObject root = obj.gameObject.transform.root.gameObject;
		
		VippetBlockedWindow vippetBlockedWindow = (VippetBlockedWindow)GameObject.Find("VippetBlockedWindow").GetComponent("VippetBlockedWindow");
		
		// Reset on every tap. Only the locked branches below set it to false.
		canSelect = true;
		
		if(root.tag == "Vippet"){
			// The previously selected character is deselected before any new choice, even one that
			// turns out to be locked.
			if(selectedVippet){
				vs = selectedVippet.GetComponent("VippetInSelectionHall") as VippetInSelectionHall;
				vs.Deselect();
			}

			if(root.name == "Nyla"){
				print ("selected NYLAW");
				// Locked while either of two point totals for the current slot is under 1000. For
				// example, 1200 and 800 give 800 < 1000, so it stays locked. The locked path waits
				// 0.5 s, shows the blocked window and the character's card, and selects it with
				// false. It leaves vippet and pdScript.vippet unchanged.
				if(PlayerPrefs.GetInt(pdScript.numPlayer+"AlexPoints")<1000||PlayerPrefs.GetInt(pdScript.numPlayer+"TaylorPoints")<1000){
					yield return new WaitForSeconds(0.5f); 
					vippetBlockedWindow.show = true;
					vippetBlockedWindow.vippet = root.name;
					
					fitxes.UnloadFitxa();
					vippetsNames.ShowAll(false);
					fitxes.LoadFitxa(root.name);
					vippetsNames.ShowOne(root.name);
					canSelect = false;
					selectedVippet = root;
					vs = selectedVippet.GetComponent("VippetInSelectionHall") as VippetInSelectionHall;
					vs.StartCoroutine(vs.Select(canSelect));
					
				}
			}
			// Same locking rule as above, checked against two other point keys.
			if(root.name == "LadyGigi"){
				print ("selected NYLAW");
				if(PlayerPrefs.GetInt(pdScript.numPlayer+"JulietPoints")<1000||PlayerPrefs.GetInt(pdScript.numPlayer+"GwenPoints")<1000){
					yield return new WaitForSeconds(0.5f); 
					vippetBlockedWindow.show = true;
					vippetBlockedWindow.vippet = root.name;
					
					fitxes.UnloadFitxa();
					vippetsNames.ShowAll(false);
					fitxes.LoadFitxa(root.name);
					vippetsNames.ShowOne(root.name);
					canSelect = false;
					selectedVippet = root;
					vs = selectedVippet.GetComponent("VippetInSelectionHall") as VippetInSelectionHall;
					vs.StartCoroutine(vs.Select(canSelect));
					
				}
			}
			
			// Only unlocked picks record vippet and tell PlayerData which character was chosen.
			if(canSelect){
				vippetBlockedWindow.show = false;
				selectedVippet = root;
				
				vs = selectedVippet.GetComponent("VippetInSelectionHall") as VippetInSelectionHall;
				vs.StartCoroutine(vs.Select(canSelect));
				
				vippet = root;
				pdScript.vippet = root.name;
			}
		}
			
		// Reads vippet.name, so a character must already have been selected. LastSelectedVippet is
		// saved here without a slot prefix, along with LastScene, before the load starts on the
		// loading object.
		if(root.name == "GoHolder"){
			//Entrar a l'escenari!!
			fitxes.show = false;
			loading.SetActiveRecursively(true);
			PlayerPrefs.SetString("LastSelectedVippet", vippet.name);
			PlayerPrefs.SetString("LastScene", "VippetSelection");
			PlayerPrefs.Save();
			loadingScript.StartCoroutine(loadingScript.LoadLevel("Street"));
		}
	}
	
	public void Main(){
	}
}
