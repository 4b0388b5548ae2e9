using System;
using UnityEngine;

[System.Serializable]
public class ScreenPrints : MonoBehaviour {
	// Creem un Array on guardarem tots els Texts que tenim a la forma
	private Transform[] texts;
	// Indiquem si mostrem els FPS
	public bool showFPS;
	// Posicio on mostrar els FPS
	public int slotFPS;
	// Indiquem si mostrem els missatges
	public bool showMsgs;
	private float updateInterval = 1;
	private string fps;
	private float accum;
	private uint frames;
	private float timeleft;

	/// <summary>
	/// Averages the per-frame rate over roughly one second. A paused game, with no frame time,
	/// adds 0.
	/// </summary>
	public virtual void Update(){
		timeleft -= Time.deltaTime;
		accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
		frames++;
		if (!(timeleft > 0))
		{
			fps = (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	/// <summary>
	/// Needs child objects Text1 to Text10, each with a GUIText component. All ten are cleared at
	/// start.
	/// </summary>
	public virtual void Start(){
		timeleft = updateInterval;
		texts = new Transform[10];

		texts[0] = transform.FindChild("Text1");
		texts[1] = transform.FindChild("Text2");
		texts[2] = transform.FindChild("Text3");
		texts[3] = transform.FindChild("Text4");
		texts[4] = transform.FindChild("Text5");
		texts[5] = transform.FindChild("Text6");
		texts[6] = transform.FindChild("Text7");
		texts[7] = transform.FindChild("Text8");
		texts[8] = transform.FindChild("Text9");
		texts[9] = transform.FindChild("Text10");

		texts[0].guiText.text = String.Empty;
		texts[1].guiText.text = String.Empty;
		texts[2].guiText.text = String.Empty;
		texts[3].guiText.text = String.Empty;
		texts[4].guiText.text = String.Empty;
		texts[5].guiText.text = String.Empty;
		texts[6].guiText.text = String.Empty;
		texts[7].guiText.text = String.Empty;
		texts[8].guiText.text = String.Empty;
		texts[9].guiText.text = String.Empty;
	}

	/// <summary>
	/// LateUpdate overwrites the FPS slot, so Print into the same row is replaced while showFPS is
	/// set.
	/// </summary>
	public virtual void LateUpdate(){
		if (showFPS)
			texts[slotFPS].gameObject.guiText.text = fps;
	}

	public virtual void Print(string text, int row){
		if (showMsgs) {
			// Rows above 9 are clamped to the last slot. Negative rows are not clamped.
			if (row > 9)
				row = 9;
			texts[row].gameObject.guiText.text = text;
		}
	}
}
