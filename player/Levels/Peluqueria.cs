/*
 * Builds the hair salon. It adds the camera with looping music, the bound markers, the floor and
 * the cushion trigger that leads to AR. Then come the wash zone with its hidden 3D button, the
 * door and the exit to Street, the face-collider helper, the comb and the trail. The two camera
 * scripts are added after all of these because they hold references to them, and the six pets come
 * last with navigation switched off. BombollaPrefab builds the bubble prefab that PentinaVippet
 * spawns, and that prefab also refers to itself.
 */
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// AR builds a pet for each of these same names.
	/// </summary>
	static readonly string[] salonPets = { "Alex", "Gwen", "Juliet", "LadyGigi", "Nyla", "Taylor" };

	/// The hair salon: a level camera over the floor, the pets in a row at the back, the wash zone on the left,
	/// the cushion on the right, the exit door behind it.
	public static void Peluqueria()
	{
		GameObject cam = Build.MainCamera(new Vector3(0, 2.5f, -10), new Vector3(0, 2.5f, 0));
		AudioClip salonMusic = Build.Clip("peluqueriaMusic");
		// The same clip object is later given to PentinaVippet as peluqueriaMusic.
		Build.Add<AudioSource>(cam, a => { a.clip = salonMusic; a.loop = true; a.Play(); });
		string[] bounds = { "maxLeft", "maxRight", "maxTop", "maxBottom", "maxFront", "maxBack" };
		// The positions pair with the names by index. Each one moves the camera's (0, 2.5, −10)
		// along one axis: x by ±5, y to 5 or 1, and z to −6 or −14.
		Vector3[] at = { new Vector3(-5, 2.5f, -10), new Vector3(5, 2.5f, -10), new Vector3(0, 5, -10), new Vector3(0, 1, -10), new Vector3(0, 2.5f, -6), new Vector3(0, 2.5f, -14) };
		for (int i = 0; i < bounds.Length; i++) Build.Obj(bounds[i], null, at[i].x, at[i].y, at[i].z);
		Build.ScreenPrints();
		Build.Obj("SpawnPoint", null, 0, 0, -2);
		Build.Box("TouchFloor", null, new Vector3(0, -0.05f, 0), new Vector3(24, 0.1f, 12));

		// The trigger reaches head height, where a selected pet's hair colliders stand in for its own.
		GameObject cushion = Build.Box("StandingOnTop", null, new Vector3(2, 0.1f, -5), new Vector3(1.2f, 2, 1.2f));
		// The centre raised to 0.9 makes the 2-high box span y 0 to 2: 0.1 + 0.9 − 1 = 0 and 0.1 +
		// 0.9 + 1 = 2.
		cushion.collider.isTrigger = true;
		cushion.GetComponent<BoxCollider>().center = new Vector3(0, 0.9f, 0);
		Build.Add<StopVippet>(cushion, s => s.waitSecondsToStop = 1);
		// This loads "AR" once the pet's need is covered, with needToCover set to 3.
		Build.Add<LoadLevelDelayed>(cushion, l => { l.levelToLoad = "AR"; l.coverNeed = true; l.needToCover = 3; l.canLoad = true; });

		GameObject button = Build.Box("3DButton", null, new Vector3(-5, 2.2f, -2), new Vector3(1, 0.4f, 0.2f));
		// The start button begins with its collider and renderer off, and StartBubblesGame
		// receives it below.
		button.collider.enabled = false;
		button.renderer.enabled = false;
		// The offset of −2.19 from the button's 2.2 puts OptimalPlane at world y 0.01, just above
		// the floor's top at y 0.
		Build.Add<Renderer>(Build.Obj("OptimalPlane", button, 0, -2.19f, 0)).enabled = false;
		GameObject wash = Build.Obj("BubblesZone", null, -5, 0.5f, -2);
		// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts pass through the wash-zone
		// trigger.
		wash.layer = 2;
		Build.Add<BoxCollider>(wash, b => { b.size = new Vector3(2, 1, 2); b.isTrigger = true; });
		Build.Add<StartBubblesGame>(wash, s => s.startButton = button);

		GameObject porta = Build.Obj("Porta", null, 6.5f, 1, 1.2f);
		Build.Add<Renderer>(porta);
		Build.Add<Animation>(porta, a => a.clip = new AnimationClip("Take 001"));
		GameObject exit = Build.Box("ExitButton", null, new Vector3(6.5f, 1, 0.5f), new Vector3(1, 2, 1));
		exit.collider.isTrigger = true;
		// Porta is handed to this loader so it can reach the door that stands next to the exit.
		Build.Add<LoadLevelDelayed>(exit, l => { l.levelToLoad = "Street"; l.porta = porta; });

		PreparaVippetPerPentinar fc = Build.Add<PreparaVippetPerPentinar>(Build.Obj("VippetFaceColliders"), p =>
		{
			p.vippetAPentinar = "";
			p.animationSpeed = 1;
			p.desfaseCapCollider = new Vector3(0, 0.1f, 0);
			p.collidersRadius = 0.08f;
			p.collidersHeight = 0.25f;
		});
		GameObject pinta = Build.Obj("pinta", null, -3.5f, 1.4f, -3.5f);
		Build.Add<Renderer>(pinta);
		Build.Add<ParticleEmitter>(Build.Obj("Espuma", pinta));
		GameObject trail = Build.Obj("trail", null, -5.5f, 1.5f, -0.6f);
		Build.Add<Renderer>(trail);
		// The tag lets scripts find this zone by tag instead of by name.
		Build.Box("TrailZone", null, new Vector3(-5.5f, 1.5f, -0.5f), new Vector3(2.5f, 3, 0.1f)).tag = "TrailZone";

		Build.Add<PeluqueriaCameraBehaviors>(cam, c =>
		{
			c.cameraSpeed = 2;
			c.loadingPrefab = LoadingPrefab();
			// The cushion passed here is the same object that PentinaVippet receives.
			c.FCScript = fc;
			c.standingOnTop = cushion;
		});
		Build.Add<PentinaVippet>(cam, p =>
		{
			// The combing script starts disabled on the camera.
			p.enabled = false;
			p.pinta = pinta;
			p.pintaSpeed = 10;
			p.pintaRotationSpeed = 5;
			p.trail = trail;
			p.topBombolles = 20;
			p.pentinantDesfase = new Vector3(0, 1.5f, -4);
			p.cameraSpeed = 2;
			p.animationBrakeSpeed = 2;
			p.desfasePinta = new Vector3(0, 0, -0.3f);
			p.bombollaPrefab = BombollaPrefab();
			p.standingOnTop = cushion;
			p.pentinaMusic = Build.Clip("pentinaMusic");
			p.peluqueriaMusic = salonMusic;
		});
		Build.Add<MoveCameraHabitacio>(cam);

		for (int i = 0; i < salonPets.Length; i++)
		{
			// The pets stand at z = 2 with x = −2 + 1.2i, which gives −2, −0.8, 0.4, 1.6, 2.8 and
			// 4.
			GameObject pet = Build.Pet(salonPets[i], new Vector3(-2 + 1.2f * i, 0, 2));
			Build.Add<VippetInPelu>(pet, v =>
			{
				v.speed = 1;
				v.turningTime = 0.5f;
				v.selectVippetSound = Build.Clip("select");
				v.chooseDirectionSound = Build.Clip("direction");
				v.runningSound = Build.Clip("running");
			});
			// The nav agent and NavMeshDest both start off, so no pet walks to its Target until
			// something enables them.
			Build.Add<NavMeshAgent>(pet).enabled = false;
			GameObject target = pet.transform.Find("Target").gameObject;
			Build.Add<NavMeshDest>(pet, d => { d.goal = target; d.enabled = false; });
			Build.Add<VippetNeeds>(pet, n => n.nextNeedTimeIncrement = 10);
		}
	}

	/// Prefab Bombolla: a rising bubble that pops into two, sometimes carrying a bug.
	public static GameObject BombollaPrefab()
	{
		GameObject go = Engine.Prefab(Build.Obj("Bombolla"));
		go.tag = "Bombolla";
		// The collider starts off, and FloatBombolla uses activationYPos to decide when to turn it
		// on.
		Build.Add<SphereCollider>(go, s => { s.radius = 0.3f; s.enabled = false; });
		Build.Add<AudioSource>(go);
		GameObject graph = Build.Obj("BombollaGraph", go);
		Build.Add<Renderer>(graph);
		Build.Add<Animation>(graph, a => { a.wrapMode = WrapMode.Loop; a.clip = new AnimationClip("BombollaIdle"); a.Play(); });
		// The hidden Bitxo renderer is the bug that a bubble can carry.
		Build.Add<Renderer>(Build.Obj("Bitxo", go, 0, 0, -0.1f)).enabled = false;
		Build.Add<FloatBombolla>(go, f =>
		{
			// A bubble becomes active at y 1.8 and is destroyed at y 3.6, twice that height.
			f.activationYPos = 1.8f;
			f.destructionYPos = 3.6f;
			f.minimumSize = 0.3f;
			f.reActivationTimeStep = 0.5f;
			// The prefab holds a reference to itself so that a popping bubble can spawn more of
			// its kind.
			f.bombollaPrefab = go;
			f.petaBombollaAudio = Build.Clip("petaBombolla");
			f.petaBitxoAudio = Build.Clip("petaBitxo");
		});
		return go;
	}
}
