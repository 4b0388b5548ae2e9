using UnityEngine;

public static partial class Levels
{
	/// The street: buildings along the back, the pets in front, a spawn point before each door; the camera pans along x and moves along z.
	public static void Street()
	{
		GameObject cam = Build.MainCamera(new Vector3(0, 6, -12), new Vector3(0, 0, 6));
		Build.Add<AudioSource>(cam);
		Build.Add<StreetCameraBehaviors>(cam, s => s.loadingPrefab = LoadingPrefab());
		Build.Add<MoveStreetCamera>(cam, m =>
		{
			m.maxLeft = Build.Obj("maxLeft", null, -10, 6, -12).transform;
			m.maxRight = Build.Obj("maxRight", null, 10, 6, -12).transform;
			m.maxFront = Build.Obj("maxFront", null, 0, 6, -16).transform;
			m.maxBack = Build.Obj("maxBack", null, 0, 6, -8).transform;
			m.maxTop = Build.Obj("maxTop", null, 0, 10, -12).transform;
			m.maxBottom = Build.Obj("maxBottom", null, 0, 2, -12).transform;
		});
		Build.ScreenPrints();
		Build.Box("TouchFloor", null, Vector3.zero, new Vector3(60, 0.02f, 40));

		// The level's loading screen, kept hidden until a shortcut or a door shows it.
		GameObject loading = (GameObject)Object.Instantiate(LoadingPrefab());
		loading.name = "Loading";
		foreach (Component r in loading.GetComponentsInChildren(typeof(Renderer))) ((Renderer)r).enabled = false;

		Build.Add<Renderer>(Build.Obj("LastSelectedVippetSpawnPointVippetSelection", null, 8, 0, 6));
		Build.Add<Renderer>(Build.Obj("LastSelectedVippetSpawnPointHabitacio", null, 0, 0, 6));
		Build.Add<Renderer>(Build.Obj("LastSelectedVippetSpawnPointPeluqueria", null, -8, 0, 6));

		Build.Add<ShowPauseMenu>(Build.Obj("StreetShortCuts"), p =>
		{
			p.peluqueriaTexture = Build.Tex("peluqueriaShortCut", 160, 120);
			p.vGUISkin = new GUISkin { name = "vippetsSkin" };
			p.loadingWidow = loading.GetComponent<Loading>();
		});

		Building("Peluqueria", -8, "Peluqueria");
		Building("Mansion", 0, "Habitacio");
		Building("Carrer", 8, "VippetSelection");

		string[] pets = { "Alex", "Gwen", "Juliet", "LadyGigi", "Nyla", "Taylor" };
		for (int i = 0; i < pets.Length; i++) StreetPet(pets[i], -7.5f + 3 * i);
	}

	/// A building with its door animation, the entrance before it and the door trigger inside, which loads a level.
	static void Building(string name, float x, string level)
	{
		GameObject b = Build.Obj(name, null, x, 0, 12);
		Build.Add<BoxCollider>(b, c => { c.center = new Vector3(0, 3, 0); c.size = new Vector3(6, 6, 4); });
		Build.Add<Renderer>(b);
		Build.Add<Animation>(b, a => { a.wrapMode = WrapMode.ClampForever; a.clip = new AnimationClip("OpenDoor"); });
		Build.Obj("Entrada", b, 0, 0, -3);
		GameObject dins = Build.Obj("Dins", b, 0, 0, -0.5f);
		Build.Add<BoxCollider>(dins, c => { c.isTrigger = true; c.center = new Vector3(0, 1, 0); c.size = new Vector3(1.5f, 2, 1.5f); });
		Build.Add<CityDoor>(dins, d => { d.building = b; d.wait = 1; d.fade = true; d.levelToLoad = level; });
	}

	/// A pet in the street: the body, walking by a nav agent toward its Target once selected, and its needs.
	static void StreetPet(string name, float x)
	{
		GameObject pet = Build.Pet(name, new Vector3(x, 0, 2));
		Build.Add<VippetInCity>(pet, v =>
		{
			v.speed = 1;
			v.turningTime = 0.5f;
			v.selectVippetSound = Build.Clip("selectVippet");
			v.chooseDirectionSound = Build.Clip("chooseDirection");
			v.runningSound = Build.Clip("running");
		});
		Build.Add<NavMeshAgent>(pet, a => { a.speed = 4; a.enabled = false; });
		Build.Add<NavMeshDest>(pet, d => { d.goal = pet.transform.Find("Target").gameObject; d.enabled = false; });
		Build.Add<VippetNeeds>(pet, n => { n.nextNeedTimeIncrement = 10; n.nextNeedTimeIncrementMultiplier = 1; });
	}
}
