/*
 * Builds the selection hall. Each of the six pets stands on a marker in its slot, with its
 * collider and hall script turned off. HistoriaVippets gets the pets and the stage and curtain,
 * whose animations also start off. The hall also gets the letters of the names under one dropping
 * animation, a disabled spotlight, Go with its footprint, the pet card and the blocked window.
 */
using UnityEngine;

public static partial class Levels
{
	static readonly string[] HallPets = { "Alex", "Gwen", "Juliet", "LadyGigi", "Nyla", "Taylor" };

	/// The pet selection hall: the story, six pets in a row facing the camera, the spotlight, their names, the card, the blocked window and Go.
	public static void VippetSelection()
	{
		GameObject cam = Build.MainCamera(new Vector3(0, 1.6f, -7), new Vector3(0, 0.6f, 0));
		// The hall music is assigned but starts disabled.
		Build.Add<AudioSource>(cam, a => { a.clip = Build.Clip("hallMusic"); a.loop = true; a.enabled = false; });
		Build.Add<SelectVippetCameraBehaviors>(cam, c => c.loadingPrefab = LoadingPrefab());
		Build.ScreenPrints();

		GameObject[] pets = new GameObject[HallPets.Length];
		for (int i = 0; i < HallPets.Length; i++)
		{
			string name = HallPets[i];
			// The slots run x = −3.75 + 1.5i, which gives −3.75, −2.25, −0.75, 0.75, 2.25 and
			// 3.75, symmetric about 0.
			Vector3 slot = new Vector3(-3.75f + 1.5f * i, 0, 0);
			GameObject marker = Build.Obj(name + "SelectionPosition", null, slot.x, slot.y, slot.z);
			// A yaw of 180 turns the marker, and the pet below it, to face −z toward the camera at
			// z = −7.
			marker.transform.eulerAngles = new Vector3(0, 180, 0);
			Build.Add<Renderer>(marker);
			GameObject pet = Build.Pet(name, slot);
			pet.transform.eulerAngles = new Vector3(0, 180, 0);
			// Untappable until the pet acts: VippetInSelectionHall turns it on once the story is skipped.
			pet.transform.Find("Collider").GetComponent<Collider>().enabled = false;
			Build.Add<VippetInSelectionHall>(pet, v =>
			{
				// Each pet's own marker becomes its target.
				v.selectionTargetPosition = marker;
				v.timeToStepForward = 0.5f;
				v.turningTime = 0.3f;
				v.speed = 2;
				v.selectVippetSound = Build.Clip("selectVippet");
				v.chooseDirectionSound = Build.Clip("chooseDirection");
				v.runningSound = Build.Clip("running");
				// The hall script starts off, like the collider.
				v.enabled = false;
			});
			// This array is handed to HistoriaVippets as activateObjects.
			pets[i] = pet;
		}

		// The stage and curtain animations loop but start disabled; they are handed over as
		// activateAnimations.
		GameObject[] animated = { Build.Obj("Stage", null, 0, 0, 2), Build.Obj("Curtain", null, 0, 3, 2.5f) };
		foreach (GameObject a in animated) Build.Add<Animation>(a, n => { n.clip = new AnimationClip("Take 001"); n.wrapMode = WrapMode.Loop; n.enabled = false; });

		Build.Add<HistoriaVippets>(Build.Obj("HistoriaVippets"), h =>
		{
			h.show = true;
			h.skin = new GUISkin { name = "vippetsSkin" };
			h.skinSmall = new GUISkin { name = "vippetsSkinSmall" };
			h.mediumScreen = 800;
			h.bigScreen = 1200;
			h.skipTex = Build.Tex("skip", 100, 100);
			h.youtubeTex = Build.Tex("videoButton", 100, 100);
			h.facebookTex = Build.Tex("socialButton", 100, 100);
			h.textBackgroundTex = Build.Tex("historiaBg", 800, 250);
			h.skipText = "Skip";
			h.activateObjects = pets;
			h.activateAnimations = animated;
		});

		// The letters drop from their resting height.
		AnimationClip drop = new AnimationClip("Take 001");
		GameObject names = Build.Obj("VippetsNames", null, 0, 2.6f, 0);
		Build.Add<Animation>(names, a => { a.clip = drop; a.wrapMode = WrapMode.Once; });
		foreach (string name in HallPets)
		{
			GameObject holder = Build.Obj(name + "Holder", names);
			for (int l = 0; l < name.Length; l++)
			{
				// The letters are 0.3 apart and offset by half the name's length. For "Alex", (l −
				// 2) × 0.3 gives −0.6, −0.3, 0 and 0.3.
				Build.Add<Renderer>(Build.Obj(name + (l + 1), holder, (l - name.Length / 2f) * 0.3f, 0, 0));
				// The curve path runs from VippetsNames, which holds the Animation, through the
				// holder to the letter, such as "AlexHolder/Alex1". Each letter falls from 0 to
				// −0.3 over one second.
				drop.SetCurve(holder.name + "/" + name + (l + 1), typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, -0.3f)));
			}
		}
		Build.Add<VippetsNames>(names);

		GameObject foco = Build.Obj("Blob Light Projector", null, 0, 4, -1);
		// The projector and both Foco renderers start off.
		Build.Add<Projector>(foco, p => p.enabled = false);
		Build.Add<Renderer>(Build.Obj("Foco", foco)).enabled = false;
		Build.Add<Renderer>(Build.Obj("FocoB", foco, 0, -0.2f, 0)).enabled = false;
		Build.Add<FocoIlumina>(foco, f => f.ambientDarkColor = new Color(0.1f, 0.1f, 0.1f));

		GameObject goHolder = Build.Obj("GoHolder", null, 0, 0, -2.5f);
		GameObject petjada = Build.Obj("Petjada", goHolder, 0, 0.01f, 0.5f);
		Build.Add<Renderer>(petjada);
		// Go's centre at 0.1 with a height of 0.2 makes it span y 0 to 0.2 inside the holder.
		GameObject go = Build.Box("Go", goHolder, new Vector3(0, 0.1f, 0), new Vector3(1, 0.2f, 0.6f));
		Build.Add<SelectVippetGo>(go, s => s.petjada = petjada);

		Build.Add<Fitxes>(Build.Obj("Fitxes"), f =>
		{
			f.guiSkin = new GUISkin { name = "vippetsSkin" };
			f.guiSkinSmall = new GUISkin { name = "vippetsSkinSmall" };
			f.smallScreen = 800;
			f.Alex = Build.Tex("fitxaAlex", 300, 300);
			f.Gwen = Build.Tex("fitxaGwen", 300, 300);
			f.Juliet = Build.Tex("fitxaJuliet", 300, 300);
			f.LadyGigi = Build.Tex("fitxaLadyGigi", 300, 300);
			f.Nyla = Build.Tex("fitxaNyla", 300, 300);
			f.Taylor = Build.Tex("fitxaTaylor", 300, 300);
			// The card starts out showing Alex's picture.
			f.fotoFitxa = f.Alex;
			f.fitxaBg = Build.Tex("fitxaBg", 500, 300);
			// The text background starts where the 300-wide picture ends and reaches 300 + 500 =
			// 800.
			f.textBgRect = new Rect(300, 0, 500, 300);
			f.textMargin = 20;
			f.speed = 4;
			f.designScreenWidth = 1024;
			f.designScreenHeight = 768;
		});

		Build.Add<VippetBlockedWindow>(Build.Obj("VippetBlockedWindow"), w =>
		{
			w.vGUISkin = new GUISkin { name = "vippetsSkin" };
			w.guiSkinSmall = new GUISkin { name = "vippetsSkinSmall" };
			w.smallScreen = 800;
			w.backGroundTexture = Build.Tex("blockedWindow", 400, 100);
			// The text and close button fit inside the 400 × 100 background: 20 + 360 = 380 and
			// 360 + 35 = 395.
			w.windowTextRect = new Rect(20, 35, 360, 60);
			w.closeBtnRect = new Rect(360, 5, 35, 35);
		});
	}
}
