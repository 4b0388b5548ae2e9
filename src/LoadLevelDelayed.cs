/*
 * Acts as a trigger that, while canLoad is true, takes the collider that enters and moves the game
 * to another scene. It plays porta's clip backwards, sets the entering object's VippetInPelu to
 * idle and optionally covers a need. After two seconds it saves the selection to PlayerPrefs, then
 * asks the scene's "Loading" object to show itself and load levelToLoad.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class LoadLevelDelayed : MonoBehaviour
{
	public Loading loading;

	public string levelToLoad;

	public GameObject porta;

	public bool coverNeed;

	public int needToCover;

	public bool canLoad;

	public LoadLevelDelayed()
	{
		needToCover = 3;
	}

	public virtual System.Collections.IEnumerator OnTriggerEnter(Collider vippet)
	{
		if (canLoad)
		{
			if (porta)
			{
				// Starting the clip at time 1 with speed -1 plays it in reverse from that point.
				porta.animation["Take 001"].time = 1f;
				porta.animation["Take 001"].speed = -1f;
				porta.animation.Play();
			}
			vippet.enabled = false;
			((VippetInPelu)vippet.transform.root.gameObject.GetComponent(typeof(VippetInPelu))).vippetState = vippetStates.IDLE;
			if (coverNeed)
			{
				((VippetNeeds)vippet.transform.root.gameObject.GetComponent(typeof(VippetNeeds))).CoverNeed(needToCover);
			}
			// OnTriggerEnter returns IEnumerator, so Unity runs it as a coroutine and these waits
			// don't block the frame.
			yield return new WaitForSeconds(2f);
			((VippetInPelu)vippet.transform.root.gameObject.GetComponent(typeof(VippetInPelu))).enabled = false;
			PlayerPrefs.SetString("LastSelectedVippet", vippet.transform.root.gameObject.name);
			PlayerPrefs.SetString("LastScene", "Peluqueria");
			PlayerPrefs.Save();
			yield return new WaitForSeconds(1f);
			loading = GameObject.Find("Loading").GetComponent("Loading") as Loading;
			loading.SetVisible(true);
			loading.StartCoroutine_Auto(loading.LoadLevel(levelToLoad));
			Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
