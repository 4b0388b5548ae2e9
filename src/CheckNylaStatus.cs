/*
 * After each scene load except index 2, hides characters the player has not unlocked, reading
 * per-player point totals from PlayerPrefs under keys built from PlayerData.numPlayer plus a
 * character name.
 */
using UnityEngine;
using System;

[Serializable]
public class CheckNylaStatus : MonoBehaviour {
	public virtual void  OnLevelWasLoaded ( int  level  ){
			if(level!=2){
					// Either total below 1000 is enough to hide the object.
					if(PlayerPrefs.GetInt(((PlayerData)(GetComponent(typeof(PlayerData)))).numPlayer+"AlexPoints")<1000 || PlayerPrefs.GetInt(((PlayerData)(GetComponent(typeof(PlayerData)))).numPlayer+"TaylorPoints")<1000){
							GameObject nylaGameObject = GameObject.Find("Nyla");
							if(nylaGameObject!=null) nylaGameObject.SetActiveRecursively(false);
					}
					if(PlayerPrefs.GetInt(((PlayerData)(GetComponent(typeof(PlayerData)))).numPlayer+"JulietPoints")<1000 || PlayerPrefs.GetInt(((PlayerData)(GetComponent(typeof(PlayerData)))).numPlayer+"GwenPoints")<1000){
							GameObject lady = GameObject.Find("LadyGigi");
							if(lady!=null) lady.SetActiveRecursively(false);
					}
			}
	}
}
