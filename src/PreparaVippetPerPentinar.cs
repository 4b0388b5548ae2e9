/*
 * Builds a set of tagged physics colliders once in Start and, on request, pins them to the head,
 * ponytail and hair bones of a character found in the scene, then releases them again. Start must
 * run before ColocaColliders, which picks the character, disables its child collider, sets both
 * idle animation speeds and parents each collider to its bone at the bone's world pose.
 * TreuColliders relies on the vippet that ColocaColliders stored: it re-enables that child
 * collider and unparents the colliders, which are never destroyed here.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PreparaVippetPerPentinar : MonoBehaviour {
	// Game Object que guarda el vippet amb el que treballa la funcio
	public GameObject vippet;
	// Array de noms de vippet per buscar-los a l'escena
	private ArrayList vippetsNames = new ArrayList(new string[] {"Juliet", "Taylor"});
	// Guarda el nom del vippet a trobar
	public string vippetAPentinar;
	// Transforms del cap, les orelles, el cos i el cabell
	public Transform cap;
	private Transform orellaEs, orellaDr, cos;
	private Transform cabell, cabellBottomLeft, cabellBottomRight, cabellMiddleLeft, cabellMiddleRight, flequiLeft, flequiRight, flequiMiddle;
	private GameObject capCollider, orellaEsCollider, orellaDrCollider, cabellBottomLeftCollider, cabellBottomRightCollider, cabellMiddleLeftCollider, cabellMiddleRightCollider, flequiLeftCollider, flequiRightCollider, flequiMiddleCollider;
	public float animationSpeed;
	/// <summary>
	/// desfaseCapCollider becomes the head sphere's local center, offset from the head bone it is
	/// parented to.
	/// </summary>
	public Vector3 desfaseCapCollider, desfaseCabellCollider;
	/// <summary>
	/// Base sizes: ear capsules use collidersHeight times 1.5, curl capsules use both values
	/// unchanged, fringe capsules use half of each, and the head sphere radius is collidersRadius
	/// times 2.25, so 0.2 gives 0.45.
	/// </summary>
	public float collidersRadius, collidersHeight;
	/// <summary>
	/// Scratch references reused while configuring each new collider in Start; afterwards cc points
	/// at the last capsule made and sc at the head sphere.
	/// </summary>
	private CapsuleCollider cc;
	private SphereCollider sc;

	// Target de la cara del vippet
	public GameObject vippetFaceTarget;
	public Vector3 desfaseVippetFaceTarget, tmp;

	#region COLLIDERS
		public virtual void Start()
		{
			// Creem els colliders i en guardem la configuracio
			capCollider = new GameObject();
			// Every collider created here gets the Vippet tag; until ColocaColliders parents it,
			// each object has no parent and sits at its default world pose.
			capCollider.tag = "Vippet";
			capCollider.name = "capCollider";
			capCollider.AddComponent("SphereCollider");
			sc = (SphereCollider) capCollider.GetComponent("SphereCollider");
			sc.center = desfaseCapCollider;
			sc.radius = collidersRadius * 2.25f;

			orellaEsCollider = new GameObject();
			orellaEsCollider.tag = "Vippet";
			orellaEsCollider.name = "orellaEsCollider";
			orellaEsCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) orellaEsCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius;
			// Capsule colliders extend along local Y by default, which is why the ear capsules are
			// later turned 90 degrees about Z.
			cc.height = collidersHeight * 1.5f;

			orellaDrCollider = new GameObject();
			orellaDrCollider.tag = "Vippet";
			orellaDrCollider.name = "orellaDrCollider";
			orellaDrCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) orellaDrCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius;
			cc.height = collidersHeight * 1.5f;

			cabellBottomLeftCollider = new GameObject();
			cabellBottomLeftCollider.tag = "Vippet";
			cabellBottomLeftCollider.name = "cabellBottomLeftCollider";
			cabellBottomLeftCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) cabellBottomLeftCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius;
			cc.height = collidersHeight;

			cabellBottomRightCollider = new GameObject();
			cabellBottomRightCollider.tag = "Vippet";
			cabellBottomRightCollider.name = "cabellBottomRightCollider";
			cabellBottomRightCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) cabellBottomRightCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius;
			cc.height = collidersHeight;

			cabellMiddleLeftCollider = new GameObject();
			cabellMiddleLeftCollider.tag = "Vippet";
			cabellMiddleLeftCollider.name = "cabellMiddleLeftCollider";
			cabellMiddleLeftCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) cabellMiddleLeftCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius;
			cc.height = collidersHeight;

			cabellMiddleRightCollider = new GameObject();
			cabellMiddleRightCollider.tag = "Vippet";
			cabellMiddleRightCollider.name = "cabellMiddleRightCollider";
			cabellMiddleRightCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) cabellMiddleRightCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius;
			cc.height = collidersHeight;

			flequiLeftCollider = new GameObject();
			flequiLeftCollider.tag = "Vippet";
			flequiLeftCollider.name = "flequiLeftCollider";
			flequiLeftCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) flequiLeftCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius / 2;
			cc.height = collidersHeight / 2;

			flequiRightCollider = new GameObject();
			flequiRightCollider.tag = "Vippet";
			flequiRightCollider.name = "flequiRightCollider";
			flequiRightCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) flequiRightCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius / 2;
			cc.height = collidersHeight / 2;

			flequiMiddleCollider = new GameObject();
			flequiMiddleCollider.tag = "Vippet";
			flequiMiddleCollider.name = "flequiMiddleCollider";
			flequiMiddleCollider.AddComponent("CapsuleCollider");
			cc = (CapsuleCollider) flequiMiddleCollider.GetComponent("CapsuleCollider");
			cc.radius = collidersRadius / 2;
			cc.height = collidersHeight / 2;
		}

		/// <summary>
		/// Must run after Start, since it moves the ten collider objects Start creates; calling it
		/// again re-targets the same colliders onto whichever character is found.
		/// </summary>
		public virtual void ColocaColliders()
		{
			print ("ColocantColliders");
			int i = 0;
			// A non-empty vippetAPentinar names the character directly; otherwise the names list
			// is searched, and if nothing is found vippet is null and none of the setup below
			// runs.
			if (vippetAPentinar != String.Empty)
				vippet = GameObject.Find (vippetAPentinar);
			else {
				// Mirem quin dels noms del array esta a la pantalla actualment i si es aixi, guardem el gameObject
				for (i=0; i < vippetsNames.Count; i++){
					// GameObject.Find returns null for a name absent from the scene, so the loop
					// goes on to the next candidate.
					vippet = GameObject.Find((string) vippetsNames[i]);
					if (vippet != null)
						break;
				}
			}

			if (vippet != null){
				// Desactivem el collider del vippet
				// The character's own collider is disabled while the hair colliders are in use,
				// and TreuColliders enables it again.
				GameObject colliderToRemove = vippet.transform.FindChild ("Collider").gameObject;
				colliderToRemove.collider.enabled = false;

				// Agafem els fills necessaris per posar la animacio i els objectes als que anire penjat
				cos = vippet.transform.FindChild("VippetsCos");
				// Agafem l'animacio de idle i li posem la velocitat
				cos.animation["idle"].speed = animationSpeed;

				// Cap
				cap = vippet.transform.FindChild("VippetsCos/VippetBones/VippetBones Pelvis/VippetBones Spine/VippetBones Spine1/VippetBones Neck/VippetBones Head");
				// Agafem la animacio del cabell i li posem la velocitat
				cabell = cap.transform.FindChild("Cabell");
				// The body clip is named idle and the hair clip Idle; both get animationSpeed so
				// body and hair play at the same pace.
				cabell.animation["Idle"].speed = animationSpeed;

				// Objectes de la cua del cabell
				orellaDr = cap.FindChild("VippetBones Ponytail2");
				// The ear colliders hang from the two ponytail bones: orellaDr from Ponytail2 and
				// orellaEs from Ponytail1.
				orellaEs = cap.FindChild("VippetBones Ponytail1");

				// Objectes dels rulos del cabell
				cabellBottomLeft = cap.FindChild("Cabell/Cabell" + vippet.name + "OsRoot/Cabell" + vippet.name + "OsCabelBL");
				cabellBottomRight = cap.FindChild("Cabell/Cabell" + vippet.name + "OsRoot/Cabell" + vippet.name + "OsCabelBR");
				cabellMiddleLeft = cap.FindChild("Cabell/Cabell" + vippet.name + "OsRoot/Cabell" + vippet.name + "OsCabellML");
				cabellMiddleRight = cap.FindChild("Cabell/Cabell" + vippet.name + "OsRoot/Cabell" + vippet.name + "OsCabellMR");
				flequiLeft = cap.FindChild("Cabell/Cabell" + vippet.name + "OsRoot/Cabell" + vippet.name + "OsFlequiL");
				flequiRight = cap.FindChild("Cabell/Cabell" + vippet.name + "OsRoot/Cabell" + vippet.name + "OsFlequiR");
				flequiMiddle = cap.FindChild("Cabell/Cabell" + vippet.name + "OsRoot/Cabell" + vippet.name + "OsFlequiM");
				
				// Posem els colliders cada un a un cantonell
				capCollider.transform.parent = cap;
				// Parenting first and then copying the bone's world position and rotation leaves
				// the collider at zero local offset, so it follows the bone as the animation moves
				// it.
				capCollider.transform.position = cap.transform.position;
				capCollider.transform.eulerAngles = cap.transform.eulerAngles;

				// Orelles
				orellaEsCollider.transform.parent = orellaEs;
				orellaEsCollider.transform.position = orellaEs.transform.position;
				// The extra 90 degrees about Z lays the Y-axis capsule across the ponytail bone
				// instead of along it.
				orellaEsCollider.transform.eulerAngles = orellaEs.transform.eulerAngles + new Vector3(0, 0, 90);

				orellaDrCollider.transform.parent = orellaDr;
				orellaDrCollider.transform.position = orellaDr.transform.position;
				orellaDrCollider.transform.eulerAngles = orellaDr.transform.eulerAngles + new Vector3(0, 0, 90);

				// Rulos
				cabellBottomLeftCollider.transform.parent = cabellBottomLeft;
				cabellBottomLeftCollider.transform.position = cabellBottomLeft.transform.position;
				cabellBottomLeftCollider.transform.eulerAngles = cabellBottomLeft.transform.eulerAngles;

				cabellBottomRightCollider.transform.parent = cabellBottomRight;
				cabellBottomRightCollider.transform.position = cabellBottomRight.transform.position;
				cabellBottomRightCollider.transform.eulerAngles = cabellBottomRight.transform.eulerAngles;

				cabellMiddleLeftCollider.transform.parent = cabellMiddleLeft;
				cabellMiddleLeftCollider.transform.position = cabellMiddleLeft.transform.position;
				cabellMiddleLeftCollider.transform.eulerAngles = cabellMiddleLeft.transform.eulerAngles;

				cabellMiddleRightCollider.transform.parent = cabellMiddleRight;
				cabellMiddleRightCollider.transform.position = cabellMiddleRight.transform.position;
				cabellMiddleRightCollider.transform.eulerAngles = cabellMiddleRight.transform.eulerAngles;

				// Flequi
				flequiLeftCollider.transform.parent = flequiLeft;
				flequiLeftCollider.transform.position = flequiLeft.transform.position;
				flequiLeftCollider.transform.eulerAngles = flequiLeft.transform.eulerAngles;

				flequiRightCollider.transform.parent = flequiRight;
				flequiRightCollider.transform.position = flequiRight.transform.position;
				flequiRightCollider.transform.eulerAngles = flequiRight.transform.eulerAngles;

				flequiMiddleCollider.transform.parent = flequiMiddle;
				flequiMiddleCollider.transform.position = flequiMiddle.transform.position;
				flequiMiddleCollider.transform.eulerAngles = flequiMiddle.transform.eulerAngles;
			}
		}

		/// <summary>
		/// Reverses ColocaColliders. Unparenting keeps each collider's current world pose, so the
		/// colliders stay where the bones left them, stop following the animation and remain ready
		/// for the next ColocaColliders call.
		/// </summary>
		public virtual void TreuColliders()
		{
			// Precondition: ColocaColliders must have found a character, since vippet is read here
			// without a null check.
			GameObject colliderToRestore = vippet.transform.FindChild("Collider").gameObject;
			colliderToRestore.collider.enabled = true;

			// Treiem els colliders del pare
			capCollider.transform.parent = null;

			// Orelles
			orellaEsCollider.transform.parent = null;
			orellaDrCollider.transform.parent = null;

			// Rulos
			cabellBottomLeftCollider.transform.parent = null;
			cabellBottomRightCollider.transform.parent = null;
			cabellMiddleLeftCollider.transform.parent = null;
			cabellMiddleRightCollider.transform.parent = null;

			// Flequi
			flequiLeftCollider.transform.parent = null;
			flequiRightCollider.transform.parent = null;
			flequiMiddleCollider.transform.parent = null;
		}
	#endregion
}
