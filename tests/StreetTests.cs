/*
 * Plays the Street level after arriving from a given LastScene. The tests check where the pet
 * spawns, which locked pets appear, selection, floor walking, building doors, camera drag and
 * pinch bounds, the salon shortcut, and the pet's body, shadow and agent. Arrive supplies slot 1,
 * Taylor as the last pet and the scene left, plus any extra pref lines, and WaitFor polls the log.
 * A tap on a pet selects it; only then does a floor tap that does not end a drag send the pet
 * toward its TargetPosition marker.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StreetTests : Game
{
	void Arrive(string from = "Habitacio", params string[] more)
	{
		// The extra lines come after the fixed ones.
		StartAt("Street", new[] { "i LastPlayer 1", "s LastSelectedVippet Taylor", "s LastScene " + from }.Concat(more).ToArray());
	}

	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

	/// <summary>
	/// Polls every 0.1 s for up to 10 s without asserting.
	/// </summary>
	void WaitFor(string line) { for (int i = 0; i < 100 && !output.Contains(line); i++) Run("wait 0.1"); }

	[Theory]
	[InlineData("VippetSelection", 8)]
	[InlineData("Habitacio", 0)]
	[InlineData("Peluqueria", -8)]
	public void ThePetArrivesAtTheSpawnPointOfTheLevelItCameFrom(string from, int x)
	{
		Arrive(from);
		// The spawn x follows the scene left: 8 from VippetSelection, 0 from Habitacio and -8 from
		// Peluqueria. In each case the pet is at z 6 and the camera is on the same x.
		Assert.StartsWith("Taylor " + x + ",0,6 active", Player.Where("Taylor"));
		Assert.Equal(x, Pos("Main Camera").x, 2);
		Assert.Contains(" inactive", Player.Where("Nyla"));
		Assert.Contains(" inactive", Player.Where("LadyGigi"));
		NoErrors();
	}

	[Fact]
	public void NylaShowsOnceAlexAndTaylorHave1000ButLadyGigiNeedsBothJulietAndGwen()
	{
		// Gwen at 999 is one point short, so LadyGigi stays hidden even though Nyla shows.
		Arrive("Habitacio", "i 1AlexPoints 1000", "i 1TaylorPoints 1000", "i 1JulietPoints 1000", "i 1GwenPoints 999");
		Assert.StartsWith("Nyla 4.5,0,2 active", Player.Where("Nyla"));
		Assert.Contains(" inactive", Player.Where("LadyGigi"));
	}

	[Fact]
	public void TappingAPetSelectsItAFloorTapWalksItThereAndAnotherPetTakesOver()
	{
		Arrive();
		Run("tap Taylor");
		AudioSource audio = GameObject.Find("Taylor").audio;
		Assert.True(audio.isPlaying);
		Assert.Equal("selectVippet", audio.clip.name);
		// Selecting Taylor shows its target marker at the pet and plays the selectVippet clip.
		Assert.StartsWith("TaylorTargetPosition 0,0,6 active visible", Player.Where("TaylorTargetPosition"));
		Run("click 300 500", "wait 3");
		Vector3 taylor = Pos("Taylor");
		Assert.Equal(-3.96, taylor.x, 1);
		Assert.Equal(-0.89, taylor.z, 1);
		// Selecting Alex hides Taylor's marker and leaves Taylor where it stopped. Only Alex
		// moves, and Alex becomes the saved last pet.
		Run("tap Alex", "click 600 550", "wait 3");
		Assert.EndsWith("hidden", Player.Where("TaylorTargetPosition"));
		Assert.True(Vector3.Distance(taylor, Pos("Taylor")) < 0.05f);
		Assert.Equal(1.43, Pos("Alex").x, 1);
		Assert.Equal(-2.58, Pos("Alex").z, 1);
		Assert.Equal("s\tLastSelectedVippet\tAlex", Prefs().Split('\n').First(l => l.Contains("LastSelectedVippet")));
		NoErrors();
	}

	[Theory]
	[InlineData("Mansion", "level 10 HabitacioTaylor")]
	[InlineData("Peluqueria", "level 4 Peluqueria")]
	[InlineData("Carrer", "level 2 VippetSelection")]
	public void TappingABuildingWalksThePetInOpensTheDoorAndLoadsItsLevel(string building, string level)
	{
		Arrive();
		Run("tap Taylor", "tap " + building);
		// collision is logged when the pet reaches the building; by then the door is opening and
		// LastScene and the pet have been saved.
		WaitFor("collision");
		Assert.True(GameObject.Find(building).animation.IsPlaying("OpenDoor"));
		Assert.Contains("s\tLastScene\tStreet", Prefs());
		Assert.Contains("s\tLastSelectedVippet\tTaylor", Prefs());
		// After 1.1 s the shortcuts are gone and the loading screen shows, but the level loads
		// only 2 s later.
		Run("wait 1.1");
		Assert.Contains(" inactive", Player.Where("StreetShortCuts"));
		Assert.DoesNotContain(Screen, s => s.EndsWith("peluqueriaShortCut"));
		Assert.EndsWith("active visible", Player.Where("Loading"));
		Assert.DoesNotContain(level, output);
		Run("wait 2");
		Assert.Contains(level, output);
		NoErrors();
	}

	[Fact]
	public void ADragPansTheCameraAlongXAndStopsAtTheBound()
	{
		Arrive();
		// A 100-pixel drag left moves the camera to x -4. The longer drag reaches the bound near
		// -12 without passing -12.1, and z stays at -12.
		Run("press 512 300", "move 462 300", "move 412 300", "release", "wait 6");
		Assert.Equal(-4, Pos("Main Camera").x, 1);
		Run("press 512 300");
		for (int x = 462; x > 0; x -= 50) Run("move " + x + " 300");
		Run("release", "wait 8");
		Assert.InRange(Pos("Main Camera").x, -12.1f, -10);
		Assert.Equal(-12, Pos("Main Camera").z, 2);
		NoErrors();
	}

	[Fact]
	public void APinchMovesTheCameraAlongZWithinItsBounds()
	{
		Arrive();
		// Spreading two fingers moves the camera to z -14, and spreading further keeps it there.
		// Pinching in moves it to -10, its other bound, and x does not change.
		Run("touch 400 400 600 400", "touch 350 400 650 400", "lift", "wait 6");
		Assert.Equal(-14, Pos("Main Camera").z, 1);
		Run("touch 300 400 700 400", "touch 100 400 900 400", "lift", "wait 6");
		Assert.Equal(-14, Pos("Main Camera").z, 1);
		Run("touch 300 400 700 400", "touch 400 400 600 400", "lift", "wait 6");
		Assert.Equal(-10, Pos("Main Camera").z, 1);
		Run("touch 200 400 800 400", "touch 480 400 520 400", "lift", "wait 6");
		Assert.Equal(-10, Pos("Main Camera").z, 1);
		Assert.Equal(0, Pos("Main Camera").x, 2);
		NoErrors();
	}

	[Fact]
	public void TheSalonShortcutShowsThePauseButtonAndLoadsPeluqueriaBehindTheLoadingScreen()
	{
		Arrive();
		// Leaving the hall through its loading screen hides the pause button; the street shows it again.
		GameObject.Find("PauseWindow").GetComponent<PauseWindow>().showButton = false;
		Engine.LoadNow("Street");
		Run("wait 0.1");
		Assert.Contains(Screen, s => s.EndsWith("pauseButton"));
		Renderer loading = GameObject.Find("StreetShortCuts").GetComponent<ShowPauseMenu>().loadingWidow.transform.Find("LoadingScreen").renderer;
		Assert.False(loading.enabled);
		// The shortcut turns the loading screen on and loads Peluqueria in the same click.
		ClickOn("peluqueriaShortCut");
		Assert.True(loading.enabled);
		Assert.Contains("level 4 Peluqueria", output);
		NoErrors();
	}

	[Fact]
	public void ThePetBodyStartsItsIdleAtRandomItsShadowFollowsOnlyItsPositionAndTheAgentKeepsToItsGoal()
	{
		Arrive();
		AnimationState alex = GameObject.Find("Alex").transform.Find("VippetsCos").animation["idle"];
		AnimationState gwen = GameObject.Find("Gwen").transform.Find("VippetsCos").animation["idle"];
		// Each pet's idle starts at a random speed between 0.75 and 1 and a random time between 0
		// and 1, differing between pets, and RandomAnimStart is gone afterwards.
		Assert.InRange(alex.speed, 0.75f, 1);
		Assert.InRange(alex.time, 0, 1);
		Assert.NotEqual(alex.speed, gwen.speed);
		Assert.NotEqual(alex.time, gwen.time);
		Assert.Null(GameObject.Find("Alex").GetComponent<RandomAnimStart>());
		Run("tap Alex", "click 600 550", "wait 0.5");
		GameObject pet = GameObject.Find("Alex");
		// The agent's destination is the AlexTargetPosition marker.
		Assert.Equal(Pos("AlexTargetPosition"), pet.GetComponent<NavMeshAgent>().destination);
		Run("wait 3");
		GameObject shadow = GameObject.Find("Shadow");
		Assert.Equal(pet.transform, shadow.GetComponent<Shadow>().vippet);
		// The shadow sits 0.03 above the pet, follows its position but not its turn, and has no
		// parent.
		Assert.True(Vector3.Distance(pet.transform.position + new Vector3(0, 0.03f, 0), shadow.transform.position) < 0.01f);
		Assert.NotEqual(0, pet.transform.eulerAngles.y, 1);
		Assert.Equal(Quaternion.identity, shadow.transform.rotation);
		Assert.Null(shadow.transform.parent);
		NoErrors();
	}

	[Fact]
	public void AFloorTapSendsThePetOnlyOnceOneIsSelectedAndNotAtTheEndOfADrag()
	{
		Arrive();
		Run("click 300 500", "wait 2");
		Assert.Equal(new Vector3(0, 0, 6), Pos("Taylor"));
		// A drag that ends in a release does not send the pet, though it does move the camera.
		Run("tap Taylor", "press 300 500", "move 280 500", "release", "wait 2");
		Assert.Equal(new Vector3(0, 0, 6), Pos("Taylor"));
		Assert.NotEqual(0, Pos("Main Camera").x, 2);
		// Held still until the camera settles, then released: still a drag.
		Run("press 300 500", "move 250 500", "wait 3", "release", "wait 2");
		Assert.Equal(new Vector3(0, 0, 6), Pos("Taylor"));
		// A finger tap counts as well, once the camera has settled.
		Run("wait 6", "touch 300 500", "lift", "wait 3");
		// The touch moves the pet off z 6 and lines it up with the marker's x.
		Assert.NotEqual(6, Pos("Taylor").z, 1);
		Assert.Equal(Pos("TaylorTargetPosition").x, Pos("Taylor").x, 1);
		NoErrors();
	}
}
