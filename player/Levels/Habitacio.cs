/*
 * Builds the room level for the pet whose name is passed in; Levels.Register calls it once for
 * each of the six names. The camera gets its scripts and six bound markers. The floor, bowl, bed
 * and furniture boxes and the two triggers follow, and the pet body comes last. The pet's scripts
 * are wired to objects inside the body that Build.Pet creates, such as the eyelids and Target.
 */
using UnityEngine;

public static partial class Levels
{
	/// A pet's room: the camera looks from the front (+z) over the floor, with the bowl, bed, furniture, top spot and exit door.
	public static void Habitacio(string pet)
	{
		GameObject cam = Build.MainCamera(new Vector3(0, 4, 8), new Vector3(0, 0, 0));
		Build.Add<AudioSource>(cam);
		// LoadingPrefab builds a new object on each call, so this camera gets its own loading
		// prefab.
		Build.Add<HabitacioCameraBehaviors>(cam, c => { c.cameraSpeed = 1; c.loadingPrefab = LoadingPrefab(); });
		Build.Add<MoveCameraHabitacio>(cam);

		// Camera bounds: only x is read by the drag.
		Build.Obj("maxLeft", null, -3, 4, 8);
		// The x bounds sit 3 units either side of the camera's x of 0, at its height and depth.
		Build.Obj("maxRight", null, 3, 4, 8);
		Build.Obj("maxTop", null, 0, 6, 8);
		Build.Obj("maxBottom", null, 0, 2, 8);
		Build.Obj("maxFront", null, 0, 4, 10);
		Build.Obj("maxBack", null, 0, 4, 5);

		Build.Box("TouchFloor", null, new Vector3(0, -0.05f, 0), new Vector3(12, 0.1f, 10));
		// Box puts the collider's centre on the object's origin, so a 0.2-high bowl would sink
		// halfway into the floor. Raising the centre by half the height (0.1) rests its bottom on
		// y = 0; the bed and furniture below use the same rule.
		Build.Box("BolDeMenjar", null, new Vector3(2.5f, 0, 0), new Vector3(0.6f, 0.2f, 0.6f)).GetComponent<BoxCollider>().center = new Vector3(0, 0.1f, 0);
		Build.Box("ColliderLlit", null, new Vector3(-3, 0, -2), new Vector3(2, 0.5f, 3)).GetComponent<BoxCollider>().center = new Vector3(0, 0.25f, 0);
		Build.Box("MoblesComuns", null, new Vector3(3.5f, 0, -3), new Vector3(2, 0.25f, 1.5f)).GetComponent<BoxCollider>().center = new Vector3(0, 0.125f, 0);
		GameObject top = Build.Box("StandingOnTop", null, new Vector3(-4, 0, 2.5f), new Vector3(1, 0.5f, 1));
		top.GetComponent<BoxCollider>().center = new Vector3(0, 0.25f, 0);
		// As a trigger it reports a pet entering instead of blocking it; StandingOnTopHabitacio
		// sits on the same object to receive those events.
		top.GetComponent<BoxCollider>().isTrigger = true;
		Build.Add<StandingOnTopHabitacio>(top);
		// The door's centre stays at y = 1, so its height of 2 already spans the floor up to y =
		// 2.
		GameObject exit = Build.Box("sortida", null, new Vector3(0, 1, -5), new Vector3(1.5f, 2, 0.4f));
		exit.GetComponent<BoxCollider>().isTrigger = true;
		Build.Add<StopVippetEnHabitacio>(exit, s => s.waitSecondsToStop = 1);
		// The particle object sits over the bowl at x = 2.5, above the bowl's 0.2 top, and starts
		// with emission off.
		Build.Add<ParticleEmitter>(Build.Obj("Particles Menjar", null, 2.5f, 0.3f, 0), p => p.emit = false);

		GameObject body = Build.Pet(pet, new Vector3(0, 0, 0));
		// PetHead walks Build's fixed bone path, so it works only on a body made by Build.Pet; the
		// eyelids are children of that head bone.
		Transform head = Build.PetHead(body);
		Build.Add<VippetInHabitacio>(body, v =>
		{
			v.speed = 1;
			v.turningTime = 1;
			v.selectVippetSound = Build.Clip("select");
			v.chooseDirectionSound = Build.Clip("direction");
			v.runningSound = Build.Clip("running");
		});
		Build.Add<Parpadeo>(body, p =>
		{
			p.parpellaEs = head.Find("ParpellaEs").gameObject;
			p.parpellaDr = head.Find("ParpellaDr").gameObject;
			p.nextParpadeo = 2;
			p.timeUllsTancats = 0.2f;
			p.random = 3;
		});
		Build.Add<NavMeshAgent>(body, a => a.speed = 2);
		// Target is the renderer child that Build.Pet puts under every body.
		Build.Add<NavMeshDest>(body, d => d.goal = body.transform.Find("Target").gameObject);
		Build.Add<VippetNeeds>(body, n => n.nextNeedTimeIncrement = 10);
	}
}
