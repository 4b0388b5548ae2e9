/*
 * Shows a story overlay while show is true: two link buttons at top left, a localized text panel
 * at bottom center and a skip button at top right. Start hides the pause window's button and loads
 * the text once. OnGUI rebuilds the layout every frame from the screen width. Skip starts the
 * scene, restores the pause button and destroys this object.
 */
using UnityEngine;
[System.Serializable]
 public class HistoriaVippets : MonoBehaviour {
	
	public bool show = false;
	public GUISkin skin;
	public GUISkin skinSmall;
	private float scale = 1;
	public float mediumScreen = 0;
	public float bigScreen = 0;	
	public Texture2D skipTex;
	public Texture2D youtubeTex;
	public Texture2D facebookTex;
	public Texture2D textBackgroundTex;	
	public GameObject bigBackground;	
	public Rect skipRect;
	public Rect skipTextRect;
	public string skipText;	
	public Rect bigTextRect;
	public Rect bigTextTextRect;
	public string bigTextText;
	public GameObject[] activateObjects;
	public GameObject[] activateAnimations;	
	public string historiaText;
	
	public GameObject pauseWindowObj;
	public PauseWindow pauseWindow;
	public virtual void  Start (){	
		pauseWindowObj = GameObject.Find("PauseWindow");
		if(pauseWindowObj){
			pauseWindow = pauseWindowObj.GetComponent("PauseWindow") as PauseWindow;
			// Kept hidden while the story shows; Skip turns it back on.
			pauseWindow.showButton = false;
		}	
		historiaText = Languages.GetText("Historia");		
	}
	
	public virtual void  OnGUI (){
		if(show){
		
			// Both thresholds default to 0, so unless they are set in the inspector, every width
			// falls to the last branch with scale 1.
			if(Screen.width < mediumScreen){
				Debug.LogWarning("Using small skin");
				GUI.skin = skinSmall;
				scale = .7f;
			}else if(Screen.width >= mediumScreen && Screen.width < bigScreen){
				Debug.LogWarning("Using medium skin");
				GUI.skin = skin;
				scale = 1;
			}else{
				Debug.LogWarning("Using big skin");
				GUI.skin = skin;
				scale = 1;
			}
			
			if(GUI.Button (new Rect(0,0,youtubeTex.width * scale, youtubeTex.height * scale), youtubeTex)){			
				Youtube();
			}
			// Placed to the right of the first button, offset by this texture's own scaled width.
			if(GUI.Button (new Rect(facebookTex.width * scale,0,facebookTex.width * scale, facebookTex.height * scale), facebookTex)){							
				Facebook();
			}	

			// Example: a 100x40 texture on a 1280-wide screen at scale 1 gives x = 1280 - 125 =
			// 1155 and y = 20.
			skipRect = new Rect(Screen.width - skipTex.width * 1.25f * scale, skipTex.height * 0.5f * scale, skipTex.width * scale, skipTex.height * scale);				
			skipTextRect = new Rect(0,0,90 * scale, 40 * scale);			
			
			GUI.BeginGroup(skipRect);
			GUI.DrawTexture(new Rect(0,0,skipTex.width * scale, skipTex.height *scale), skipTex);
			GUI.EndGroup();
			
			
			// Example: a 600x150 background on 1280x720 at scale 1 sits at (340, 517.5); at scale
			// 0.7 it sits at (430, 608).
			if(scale == 1){
				bigTextRect = new Rect(Screen.width/2 - (textBackgroundTex.width /2) * scale, Screen.height - textBackgroundTex.height * 1.35f * scale, textBackgroundTex.width * scale, textBackgroundTex.height * scale);			
				bigTextTextRect = new Rect((20) * scale, 15 * scale, (textBackgroundTex.width - 25) * scale, textBackgroundTex.height * scale);				
			}else{
				bigTextRect = new Rect(Screen.width/2 - (textBackgroundTex.width /2) * scale, Screen.height - (textBackgroundTex.height + 10) * scale, textBackgroundTex.width * scale, textBackgroundTex.height * scale);			
				bigTextTextRect = new Rect((20) * scale, 12 * scale, (textBackgroundTex.width - 30) * scale, textBackgroundTex.height * scale);
			}
			
			GUI.BeginGroup(bigTextRect);
			GUI.DrawTexture(new Rect(0,0,textBackgroundTex.width * scale, textBackgroundTex.height * scale), textBackgroundTex);
			GUI.Label(bigTextTextRect, historiaText);
			GUI.EndGroup();	
		
			// Drawn after the texture group, so the button's label lands on top of the skip image.
			GUI.BeginGroup(skipRect);			
			if(GUI.Button(new Rect(-25,0,skipTex.width * scale + 20, skipTex.height * scale), skipText)){
				Skip();
			}
			GUI.EndGroup();	
			
			
			
			
		}
	}
	
	public virtual void  Youtube (){	
		Application.OpenURL ("https://video.example/user/examplechannel");
	}
	
	public virtual void  Facebook (){
		Application.OpenURL ("http://social.example/pages/examplepage");
	}
	
	public virtual void  Skip (){	
		VippetInSelectionHall vippetScript = null;
		for (int x = 0; x < activateObjects.Length; x++) {
			// Expects every entry to have a VippetInSelectionHall component.
			vippetScript = activateObjects[x].GetComponent("VippetInSelectionHall") as VippetInSelectionHall;		
			vippetScript.enabled = true;		
		}
		
		for (int x = 0; x < activateAnimations.Length; x++) {		
			activateAnimations[x].animation.enabled = true;
			// Rewinds the clip named "Take 001" so Play starts it from the beginning.
			activateAnimations[x].animation["Take 001"].time = 0;
			activateAnimations[x].animation.Play();			
			
		}

		Camera.main.gameObject.audio.enabled = true;				
		// pauseWindow is only assigned if Start found the object.
		if(pauseWindowObj){
			pauseWindow.showButton = true;
		}
		
		// Removes the overlay, so OnGUI stops drawing it.
		Destroy(gameObject);
	}
}
