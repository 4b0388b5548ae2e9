/*
 * Loads the scene named in levelToChangeTo when the first touch or the held left mouse button
 * lands on this object's GUITexture.
 */
using UnityEngine;
using System;

[Serializable]
public class ChangeScene : MonoBehaviour {
	//Canviar d'escena al fer click en el GUITexture
	public Touch touch;
	public bool changed;
	
	public string levelToChangeTo ;

	public virtual void Start () {
	}

	public virtual void Update () {
		if (Input.touchCount > 0) {
			touch = Input.GetTouch(0);
			
			if (guiTexture.HitTest( new Vector3(touch.position.x, touch.position.y,0))) {
					// The changed flag lets the load start only once, even if touch and mouse both
					// hit or the press lasts several frames.
					if (!changed) {
						changed = true;
						this.loadLevel();
					}
			}
		}
		if (Input.GetMouseButton(0)) {
			if (guiTexture.HitTest( new Vector3( Input.mousePosition.x, Input.mousePosition.y ,0))) {
					if (!changed) {
						changed = true;
						this.loadLevel();
					}
			}
		}
	}
	
	public virtual  void  loadLevel () {
			print ("loading...");
			this.enabled = false;
			Application.LoadLevel(levelToChangeTo);
	}
}
