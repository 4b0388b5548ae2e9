/*
 * Handles a character walking into a building door: plays the door animation, saves the character
 * and scene to PlayerPrefs, waits, hides the street shortcuts, then, if fade is set, shows the
 * loading screen and loads the next level.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class CityDoor : MonoBehaviour {
		//Aquest script es migracio de l'antic Flash per l'entrada/sortida de les cases
		public GameObject building;
		public float wait;//Temps perque acabi l'animació de la porta
		public bool  fade;//Fundir?
		
		public String levelToLoad;
		public Loading loading;
	
		public GameObject streetShortcuts;
		// Use this for initialization
		public virtual void  Start () {
		
		}

		public virtual IEnumerator OnTriggerEnter(Collider collider) {
			Debug.LogWarning(">>>>>"+((VippetInCity)(collider.transform.root.gameObject.GetComponent(typeof(VippetInCity)))).vippetState);
			// Only colliders whose root carries a VippetInCity in the ENTERINGBUILDING state start
			// the transition.
			if(((VippetInCity)(collider.transform.root.gameObject.GetComponent(typeof(VippetInCity)))).vippetState==vippetStates.ENTERINGBUILDING){
					print("collision");
					
					loading = GameObject.Find("Loading").GetComponent("Loading") as Loading;
		
					building.animation.Play();
					
					PlayerPrefs.SetString("LastSelectedVippet",collider.transform.root.gameObject.name);
					print("exitting street "+collider.transform.root.gameObject.name);
					PlayerPrefs.SetString("LastScene","Street");
 					PlayerPrefs.Save();
					
					yield return new WaitForSeconds(wait);
					
					GameObject.Find ("StreetShortCuts").SetActiveRecursively(false);
					if (fade) {
							
							
							loading.SetVisible(true);
							yield return new WaitForSeconds(1);
								// A room level gets the character's root object name appended, so
								// a root named Alex loads HabitacioAlex.
								if(levelToLoad=="Habitacio")levelToLoad = "Habitacio"+collider.transform.root.gameObject.name;
								loading.StartCoroutine(loading.LoadLevel(levelToLoad));
					}
			}
			
		}
}
