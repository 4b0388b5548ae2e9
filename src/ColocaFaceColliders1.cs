/*
 * Finds the character to be styled, by vippetAPentinar or as the first of vippetsNames present in
 * the scene, and moves this object's face and ear mesh colliders onto its head and ponytail bones.
 * It then gives the hair root and each of its direct children a sphere collider tagged Vippet,
 * adds one to the head, and destroys the moved mesh collider objects. All of this runs once in
 * Start; if no character is found nothing changes.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class ColocaFaceColliders1 : MonoBehaviour {
		
		public GameObject vippet;
		public UnityScript.Lang.Array vippetsNames = new UnityScript.Lang.Array(new object[]{"Juliet", "Taylor"});
		public String vippetAPentinar;
		public Transform cap;
		public Transform orellaEs;
		public Transform orellaDr;
		public GameObject cabell;
		public GameObject capCollider;
		public GameObject orellaEsCollider;
		public GameObject orellaDrCollider;
		public Vector3 desfaseCapCollider;
		public Vector3 desfaseCabellCollider;
		public float bonesCollidersSize;
		public SphereCollider bonesColliderSource;
		// Use this for initialization
		public virtual  void  Start () {
				int i;
				// An empty vippetAPentinar falls back to searching the list in order, stopping at
				// the first match; with none found vippet stays null.
				if (vippetAPentinar != string.Empty) {
						vippet = GameObject.Find(vippetAPentinar);
				}else{
						for (i = 0; i < vippetsNames.length; i++) {
								this.vippet = GameObject.Find((String)vippetsNames[i]);
								
								if (vippet != null) {
										break;
								}
						}
				}
				if (vippet != null) {
						// The character's own child named Collider is removed before the new
						// colliders are attached.
						Destroy(vippet.transform.FindChild("Collider").gameObject);
						capCollider = transform.FindChild("caraMeshCollider").gameObject;
						orellaEsCollider = transform.FindChild("orellaDrMeshCollider").gameObject;
						orellaDrCollider = transform.FindChild("orellaEsMeshCollider").gameObject;
						
						cap = vippet.transform.FindChild("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head");
						orellaDr = cap.FindChild("VippetBones Ponytail2");
						orellaEs = cap.FindChild("VippetBones Ponytail1");
						// The ear colliders are first parented to the face collider so that moving
						// it to the head bone position plus desfaseCapCollider carries them along,
						// and then each is reparented to its bone.
						orellaDrCollider.transform.parent = capCollider.transform;
						orellaEsCollider.transform.parent = capCollider.transform;
						
						
						capCollider.transform.position = cap.transform.position + desfaseCapCollider;
						
						orellaDrCollider.transform.parent = orellaDr.transform;
						orellaEsCollider.transform.parent = orellaEs.transform;
						
						capCollider.transform.parent = cap.transform;
						
						orellaDrCollider.transform.localPosition = orellaDr.transform.localPosition;
						orellaDrCollider.transform.localEulerAngles = orellaDr.transform.localEulerAngles;
						
						capCollider.renderer.enabled=false;
						
						//Afegim el collider del pentinat
						
						cabell = cap.FindChild("Cabell/Cabell" + vippet.name + "OsRoot").gameObject;
						
						// The hair root uses bonesCollidersSize as its radius, while each child
						// below it gets a fixed radius of 2.
						cabell.AddComponent(typeof(SphereCollider));
						cabell.tag = "Vippet";
						bonesColliderSource = (SphereCollider)cabell.GetComponent("SphereCollider");
						bonesColliderSource.radius = bonesCollidersSize;
						Transform child;
						IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(cabell.transform);
						while (enumerator.MoveNext()) {
							
							child = (Transform)enumerator.Current;
							child.tag = "Vippet";
							child.gameObject.AddComponent(typeof(SphereCollider));
							bonesColliderSource = (SphereCollider)child.GetComponent("SphereCollider");
							bonesColliderSource.radius = 2;
							
						}
						
						
						
						//Afegim un collider al cap, perque al voltant hi hagi un radi a partir del qual no es pot pintar
						
						cap.gameObject.AddComponent("SphereCollider");
						
						//Eliminem dels originals el collider que ens deixe pintar per sobre
						Destroy(orellaDrCollider);
						Destroy(orellaEsCollider);
						Destroy(capCollider);
				}
		}
}
