/*
 * At start, drops to the lowest quality level on screens under 1000 pixels wide.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckSys : MonoBehaviour {
	
	public virtual  void  Start () {	
			if (Screen.width <1000 ) {
					Debug.LogWarning("Half res textures, per tamany pantalla");
					QualitySettings.SetQualityLevel(0,true);
			}
	}
}
