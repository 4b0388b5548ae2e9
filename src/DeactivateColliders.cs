/*
 * At start, enables or disables every BoxCollider on this object and its children to match show.
 */
using UnityEngine;
using System;

[Serializable]
public class DeactivateColliders : MonoBehaviour {
		public bool show;

		public virtual  void  Start () {
				Component[] colliders = GetComponentsInChildren(typeof(BoxCollider));
				BoxCollider boxCollider;
				int x = 0;
				int j = colliders.Length;
				for (; x < j; x++) {
					
					boxCollider = (BoxCollider)colliders[x];
					boxCollider.enabled = show;
				}
		}
}
