/*
 * Makes PauseWindow show its button on Awake, then draws one texture button at the top-left. The
 * button is scaled from a 1024x768 design to the current screen, and clicking it hides the button,
 * shows loading and loads the "Peluqueria" scene.
 */
using UnityEngine;

[System.Serializable]
public class ShowPauseMenu : MonoBehaviour{
	public Texture2D peluqueriaTexture;
	
	public Loading loadingWidow;
	
	public GUISkin vGUISkin;
	
	//Show window
	public bool show=true;
	
	//Rectangles on screen (GUI Area)
	private Rect peluqueriaRect;
	
	//Scale Style
	private float scaleX;
	private float scaleY;
	
	private float designScreenWidth = 1024;
	private float designScreenHeight = 768;
	
	public virtual void  Awake (){
		PauseWindow pw = (PauseWindow)GameObject.Find("PauseWindow").GetComponent("PauseWindow");
		pw.showButton = true;
	}
	
	public virtual void  Start (){
		// Narrow screens get an extra 0.96 factor. For example, 800 px wide gives 800/1024*0.96 =
		// 0.75, and 600 px high gives 0.78125.
		if(Screen.width < 1024 ) {
			scaleX = Screen.width/designScreenWidth * 0.96f;
		} else {
			scaleX = Screen.width/designScreenWidth;
		}
		scaleY = Screen.height/designScreenHeight;
	}
	
	public virtual void  OnGUI (){
		if(show){
			GUI.skin = vGUISkin;
			
			peluqueriaRect = new Rect(0, 0, peluqueriaTexture.width*scaleX, peluqueriaTexture.height*scaleY);
			
			if(GUI.Button(peluqueriaRect, peluqueriaTexture)) Peluqueria();
			
		}
	}
  
	public virtual void  Peluqueria (){
		show = false;
		loadingWidow.SetVisible(true);
		Application.LoadLevel("Peluqueria");
	}
	public void Main(){
	}
}
