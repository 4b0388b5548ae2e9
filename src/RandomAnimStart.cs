/*
 * Gives the child body's idle animation a random start time and 0.75–1 speed, then removes this
 * component.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RandomAnimStart : MonoBehaviour {

	public virtual void Start () {
		transform.FindChild("VippetsCos").animation["idle"].time = UnityEngine.Random.Range(0f,1f);
		transform.FindChild("VippetsCos").animation["idle"].speed = UnityEngine.Random.Range(0.75f,1);
		DestroyObject(this);
	}
}
