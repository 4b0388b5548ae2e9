/*
 * Half a second after start, unparents every object in this hierarchy that has a Renderer, moving
 * each to the scene root while it keeps its world position.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class DetachChildren : MonoBehaviour{
	// Use this for initialization
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);
		
		Component[] renderersList = GetComponentsInChildren(typeof(Renderer));
		Renderer childRenderer;
		int x = 0;
		int j = renderersList.Length;
		for (; x < j; x++) {
			
				childRenderer = (Renderer)renderersList[x];
				childRenderer.gameObject.transform.parent = null;
		}
	}
}
