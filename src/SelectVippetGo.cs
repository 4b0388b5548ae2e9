/*
 * Hides the Go object's renderer and collider and petjada's renderer at start; Show toggles all
 * three together, so while hidden the Go object can't be hit by raycasts.
 */
using UnityEngine;

[System.Serializable]
public class SelectVippetGo : MonoBehaviour{
	public GameObject petjada;
	// Use this for initialization
	public virtual void  Start (){
		this.renderer.enabled = false;
		this.collider.enabled = false;
		petjada.renderer.enabled = false;
	}
	public virtual void  Show ( bool mode  ){
		this.renderer.enabled = mode;
		this.collider.enabled = mode;
		petjada.renderer.enabled = mode;
	}
	public void Main(){
	}
}
