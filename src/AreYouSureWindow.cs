/*
 * Draws a centered confirmation panel while show is set and reports the answer to the invoker
 * object by message: YES sends Confirm, NO or the corner button sends Cancel, and either one hides
 * the panel again.
 */
using UnityEngine;
using System;

[Serializable]
public class AreYouSureWindow : MonoBehaviour {
		public bool show;
		public GUISkin skin;
		public Texture2D areYouSureTexture;
		public String areYouSureLabel = "Are you sure?";
		public float letterSize;
		private Rect areYouSureRect;
		public Rect yesRect;
		public Rect noRect;
		public GameObject invoker;
		
		public virtual void  OnGUI () {
				GUI.skin = skin;
				GUI.depth = 1;
				if(show) {
						//calculem center pantalla i situem rect per al missatge
						areYouSureRect = new Rect(Screen.width / 2 - areYouSureTexture.width / 2, Screen.height / 2 - areYouSureTexture.height / 2, areYouSureTexture.width, areYouSureTexture.height);
						GUI.BeginGroup(areYouSureRect);
						
						GUI.DrawTexture(new Rect(0, 0, areYouSureTexture.width, areYouSureTexture.height), areYouSureTexture);
						
						// The label is a button centered on the panel whose width is estimated as
						// characters times letterSize; e.g. 13 characters at 20 gives 260 wide,
						// starting 130 left of the middle. Clicking it does nothing.
						if( GUI.Button(new Rect(((float)areYouSureTexture.width) / 2 - (areYouSureLabel.Length * letterSize) / 2, letterSize / 2, areYouSureLabel.Length * letterSize, letterSize), areYouSureLabel)) {
								Nothing();
						}
						
						if(GUI.Button(new Rect(areYouSureTexture.width - 60, 0, 60, 60), "")) {
								No();
						}
						if(GUI.Button(yesRect, "YES")) {
								Yes();
						}
						
						if(GUI.Button(noRect, "NO")) {
								No();
						}
						
						GUI.EndGroup();
				}
		}
		
		public virtual void  Yes () {
				show = false;
				invoker.SendMessage("Confirm");
		}
		
		public virtual void  No () {
				show = false;
				invoker.SendMessage("Cancel");
		}
		
		public virtual void  Nothing () {}
}
