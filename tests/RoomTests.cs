/*
 * Drives the HabitacioTaylor room and the other Habitacio levels through scripted taps, clicks,
 * drags and waits, then checks pet state, positions, lids, particles, saved prefs and the screen.
 * Enter starts the room with slot 1 as LastPlayer plus any extra pref lines. Until steps frames
 * until a condition holds, so most tests run tap the pet, tap a target, wait for a state, then
 * assert. The static properties look objects up by name on every read, so they see the scene as it
 * is at that moment, and each test ends with NoErrors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoomTests : Game
{
	static GameObject Taylor { get { return GameObject.Find("Taylor"); } }
	static VippetInHabitacio Pet { get { return Taylor.GetComponent<VippetInHabitacio>(); } }
	static PlayerData Data { get { return GameObject.Find("PlayerData").GetComponent<PlayerData>(); } }
	/// <summary>
	/// True only when both lid renderers are on, which the tests treat as the eyes showing closed;
	/// the bed and blink tests read it.
	/// </summary>
	static bool Lids { get { return GameObject.Find("ParpellaEs").renderer.enabled && GameObject.Find("ParpellaDr").renderer.enabled; } }
	/// <summary>
	/// Distance on the floor plane only, because y is zeroed: a pet at (1, 0.5, 0) and a spot at
	/// (0, 0, 0) are 1 apart.
	/// </summary>
	static float Gap(string spot) { Vector3 d = Taylor.transform.position - GameObject.Find(spot).transform.position; d.y = 0; return d.magnitude; }

	/// <summary>
	/// LastPlayer 1 goes first so that slot-1 keys such as 1TaylorPoints are the ones read; any
	/// extra lines follow it.
	/// </summary>
	void Enter(params string[] prefs)
	{
		List<string> lines = new List<string> { "i LastPlayer 1" };
		lines.AddRange(prefs);
		StartAt("HabitacioTaylor", lines.ToArray());
	}

	/// Frames until the condition holds (at most s seconds); the seconds it took.
	static float Until(Func<bool> done, float s = 10)
	{
		float start = Time.time;
		// Runs at most s * 30 frames, which is 300 for the default 10 s, and stops early once done
		// holds. The assert then fails the test if done never held, and the returned Time.time
		// difference lets callers check how long a state lasted.
		for (int i = 0; i < s * 30 && !done(); i++) Player.Frames(1);
		Assert.True(done());
		return Time.time - start;
	}

	[Fact]
	public void TheBowlFeedsThePetForTenSecondsWithParticlesAndPoints()
	{
		Enter();
		Assert.Contains("TaylorNeed\t0", Prefs());
		Run("tap Taylor", "tap BolDeMenjar");
		// Tapping Taylor selects the pet so that the bowl tap sends it there; 3 s bounds the walk.
		Until(() => Pet.vippetState == vippetStates.EATING, 3);
		Run("wait 0.1");
		// The pet eats while standing more than 0.7 from the bowl rather than on it.
		Assert.True(Gap("BolDeMenjar") > 0.7f);
		ParticleEmitter particles = GameObject.Find("Particles Menjar").particleEmitter;
		Assert.True(particles.emit);
		List<int> steps = new List<int>();
		int last = Data.TaylorPoints;
		// Records every change in points while the pet is eating, so the size of each step can be
		// checked and not just the total.
		float eating = Until(() =>
		{
			if (Data.TaylorPoints != last) { steps.Add(Data.TaylorPoints - last); last = Data.TaylorPoints; }
			return Pet.vippetState != vippetStates.EATING;
		}, 11);
		// Eating lasts about ten seconds; with 4 to 11 steps of 1 or 2 points each, the total gain
		// lies between 4 and 22.
		Assert.InRange(eating, 9.8f, 10.2f);
		Assert.InRange(steps.Count, 4, 11);
		Assert.All(steps, s => Assert.InRange(s, 1, 2));
		Assert.False(particles.emit);
		Assert.Contains(Screen, l => l.StartsWith("label") && l.EndsWith("Taylor: " + last));
		// After eating there is no pending need: TaylorNeed becomes -1 and ShowingANeed becomes 0.
		Assert.Contains("TaylorNeed\t-1", Prefs());
		Assert.Contains("ShowingANeed\t0", Prefs());
		NoErrors();
	}

	[Fact]
	public void TheBedSleepsThePetWithClosedEyesUntilAFloorTapWalksItAway()
	{
		// Starts with Taylor already showing need 1, the need whose Sleep icon is checked next,
		// and with 7 points in slot 1.
		Enter("i 1TaylorPoints 7", "i TaylorNeed 1", "s VippetShowingANeed Taylor", "i ShowingANeed 1");
		Assert.True(Taylor.transform.Find("NeedsHolder/Sleep").renderer.enabled);
		Run("tap Taylor", "tap ColliderLlit");
		Until(() => Pet.vippetState == vippetStates.SLEEPING, 3);
		int points = Data.TaylorPoints;
		Run("wait 4");
		Assert.True(Lids);
		// Four seconds of sleep add 4 or 5 points, about one a second, depending on where the wait
		// falls.
		Assert.InRange(Data.TaylorPoints - points, 4, 5);
		Assert.False(Taylor.transform.Find("NeedsHolder/Sleep").renderer.enabled);
		Assert.Contains("TaylorNeed\t-1", Prefs());
		// A click on the floor wakes the pet: half a second later it is running and the lids are
		// open.
		Run("click 400 650", "wait 0.5");
		Assert.Equal(vippetStates.RUNNING, Pet.vippetState);
		Assert.False(Lids);
		Until(() => Pet.vippetState == vippetStates.IDLE, 5);
		Assert.True(Taylor.transform.position.z > 3);
		NoErrors();
	}

	[Fact]
	public void FurnitureAndTheTopSpotTakeThePetWhereItIdlesAndBlinks()
	{
		Enter();
		Run("tap Taylor", "tap MoblesComuns");
		Until(() => Pet.vippetState == vippetStates.IDLE, 5);
		Assert.True(Gap("MoblesComuns") < 1);
		Run("tap StandingOnTop");
		Assert.Equal(vippetStates.RUNNING, Pet.vippetState);
		Until(() => Pet.vippetState == vippetStates.IDLE, 6);
		// Right after going idle, the pet is still more than 0.3 from the spot; the next 180
		// frames must both bring it within 0.3 and show a blink.
		Assert.True(Gap("StandingOnTop") > 0.3f);
		HashSet<bool> seen = new HashSet<bool>();
		for (int i = 0; i < 180; i++) { Player.Frames(1); seen.Add(Lids); }
		// The set of lid states holds two values only if the lids were both shut and open at some
		// point in the 180 frames.
		Assert.Equal(2, seen.Count);
		Assert.True(Gap("StandingOnTop") < 0.3f);
		NoErrors();
	}

	[Fact]
	public void TheExitSavesThePointsUnderTheSlotAndLoadsTheStreet()
	{
		// Slot 2 is current here, so earned points must land in 2TaylorPoints while 1TaylorPoints
		// keeps its 5.
		StartAt("HabitacioTaylor", "i LastPlayer 2", "i 2TaylorPoints 40", "i 1TaylorPoints 5");
		Run("tap Taylor", "tap ColliderLlit", "wait 3", "tap sortida");
		Until(() => Engine.Log.Contains("exitting street Taylor"), 5);
		int points = Data.TaylorPoints;
		Assert.True(points > 40);
		Assert.Contains("2TaylorPoints\t" + points, Prefs());
		Assert.Contains("1TaylorPoints\t5", Prefs());
		Assert.Contains("LastScene\tHabitacio", Prefs());
		Assert.Contains("LastSelectedVippet\tTaylor", Prefs());
		Renderer screen = GameObject.Find("LoadingScreen").renderer;
		// The loading screen turns on only once Street has loaded, not when the exit is logged.
		Assert.False(screen.enabled);
		Until(() => Application.loadedLevelName == "Street", 2);
		Assert.True(screen.enabled);
		NoErrors();
	}

	[Fact]
	public void ADragPansTheCameraUpToItsBoundsAndSendsNoPet()
	{
		Enter();
		Run("tap Taylor", "press 100 600");
		// Moves right in 20-pixel steps; the camera must end between 3 and 3.81 on x, and the
		// selected pet must not be sent anywhere.
		for (int x = 120; x <= 1000; x += 20) Run("move " + x + " 600");
		// Held still until the camera settles before the release.
		Run("wait 3", "release", "wait 4");
		Transform cam = Camera.main.transform;
		Assert.InRange(cam.position.x, 3, 3.81f);
		Assert.Equal(vippetStates.SELECTED, Pet.vippetState);
		Run("press 900 600");
		for (int x = 880; x >= 0; x -= 20) Run("move " + x + " 600");
		Run("release", "wait 4");
		Assert.InRange(cam.position.x, -3.81f, -3);
		Assert.Equal(vippetStates.SELECTED, Pet.vippetState);
		NoErrors();
	}

	[Fact]
	public void TapsOnFurnitureNeedASelectedPetAndTheDoorNeedsToBeChosen()
	{
		Enter();
		// With no pet selected, taps on the bowl and the door change nothing: the pet stays idle
		// at the origin.
		Run("tap BolDeMenjar", "tap sortida", "wait 2");
		Assert.Equal(vippetStates.IDLE, Pet.vippetState);
		Assert.True(Taylor.transform.position.magnitude < 0.01f);
		Run("tap Taylor");
		// A plain floor click at z -4.9 walks the pet there but must not load another level; only
		// a door tap does that. 768 minus y flips Unity's bottom-up screen y.
		Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(1, 0, -4.9f));
		Run("click " + s.x + " " + (768 - s.y));
		Until(() => Pet.vippetState == vippetStates.IDLE, 5);
		Run("wait 2");
		Assert.Equal("HabitacioTaylor", Application.loadedLevelName);
		Assert.Equal(vippetStates.IDLE, Pet.vippetState);
		NoErrors();
	}

	[Fact]
	public void EachRoomOpensOnItsOwnPetAndHidesALockedOne()
	{
		foreach (string pet in new[] { "Alex", "Gwen", "Juliet", "LadyGigi", "Nyla", "Taylor" })
		{
			// Gives 1000 points to four pets in slot 1 so that every room's pet, Nyla and LadyGigi
			// included, is present, and each room must select its own pet on a tap.
			StartAt("Habitacio" + pet, "i LastPlayer 1", "i 1AlexPoints 1000", "i 1TaylorPoints 1000", "i 1JulietPoints 1000", "i 1GwenPoints 1000");
			Run("tap " + pet);
			Assert.Equal(vippetStates.SELECTED, GameObject.Find(pet).GetComponent<VippetInHabitacio>().vippetState);
			Assert.Equal(pet, Data.vippet);
			NoErrors();
		}
		// With no points saved, Nyla's room opens without Nyla.
		StartAt("HabitacioNyla", "i LastPlayer 1");
		Assert.Null(GameObject.Find("Nyla"));
		NoErrors();
	}
}
