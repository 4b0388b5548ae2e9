/*
 * Fades the audio volume of objectWithAudio toward 1 or 0 depending on fadeMode, starting a
 * fade-in from silence, and removes itself once the volume passes 0.9 or drops under 0.1.
 */
using UnityEngine;
using System;

[Serializable]
public class FadeAudio : MonoBehaviour {
	public GameObject objectWithAudio;
	public float fadeSpeed;
	public FadeModes fadeMode;

	public virtual  void  Start () {
		if(fadeMode==FadeModes.FadeIn && objectWithAudio!=null)objectWithAudio.audio.volume =0;
	}
	
	public virtual  void  Update () {
	if (objectWithAudio!=null) {
			switch (fadeMode) {
	
				case FadeModes.FadeIn:
						// The lerp factor grows with the time since the game started rather than
						// with the frame time.
						objectWithAudio.audio.volume = Mathf.Lerp(objectWithAudio.audio.volume , 1, Time.time * fadeSpeed);
						if (objectWithAudio.audio.volume>0.9f) Destroy(this);
						break;
				
				case FadeModes.FadeOut:
						objectWithAudio.audio.volume = Mathf.Lerp(objectWithAudio.audio.volume , 0, Time.time * fadeSpeed);
						if (objectWithAudio.audio.volume<0.1f) Destroy(this);
						break;
				
			}
	}
	}
}
