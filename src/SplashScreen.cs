/*
 * Start runs as a coroutine that waits waitSeconds and then loads levelToLoad.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashScreen : MonoBehaviour{
	public float waitSeconds;
	
	public string levelToLoad;
	
	public virtual IEnumerator  Start (){
		yield return new WaitForSeconds(waitSeconds);
		Application.LoadLevel(levelToLoad);
	}
	public void Main(){
	}
}
