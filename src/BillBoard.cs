/*
 * Each frame after movement, turns this object to face the main camera, which is looked up once in
 * Start.
 */
using UnityEngine;
using System;

[Serializable]
public class BillBoard : MonoBehaviour {
		private Transform myTransform;
		public Transform target;
		
		public virtual void  LateUpdate () {
				myTransform.LookAt(target);
		}
		
		public virtual void  Start () {
				myTransform = transform;
				target = Camera.main.transform;
		}
}
