/*
 * Tests for behaviour shared across levels. Each test starts from a saved game through StartAt and
 * drives it with player commands. The tests cover the pause menu freezing time, movement and sound
 * and its Continue, Home and Save & Exit buttons writing points to the prefs file. They also cover
 * a single pet need icon carried into the next level, separate point keys for each slot, and the
 * loading screen hung on the camera. Assertions read object positions, drawn screen lines, the
 * prefs file text and the output log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EverywhereTests : Game
{
	/// <summary>
	/// The object is looked up on every call, so the position read is the current one even after a
	/// level load.
	/// </summary>
	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

	[Fact]
	public void EscapeFreezesTimeAndSoundUntilContinue()
	{
		// Start turns each "type key value" line into a tab-separated line, which is why later
		// checks search for "key\tvalue".
		StartAt("Street", "i LastPlayer 1", "s LastSelectedVippet Taylor", "s LastScene Habitacio");
		Run("tap Taylor", "click 300 500", "wait 0.5", "key escape");
		// Taylor was tapped and a point clicked half a second earlier, so without the pause its
		// position would keep changing during the next second.
		Vector3 paused = Pos("Taylor");
		Run("wait 1");
		Assert.Equal(paused, Pos("Taylor"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains(Screen, s => s.EndsWith("PAUSED!"));
		ClickOn("CONTINUE");
		Run("wait 0.5");
		Assert.NotEqual(paused, Pos("Taylor"));
		Assert.Equal(1, AudioListener.volume);
		Assert.DoesNotContain(Screen, s => s.EndsWith("PAUSED!"));
		NoErrors();
	}

	[Fact]
	public void HomeSavesThePointsAndReusesPlayerDataInHome()
	{
		StartAt("HabitacioTaylor", "i LastPlayer 2", "s Player2Name Bea", "i 2TaylorPoints 40");
		// The 45 is set on the live PlayerData after loading, so finding 45 rather than the stored
		// 40 shows that HOME saved it.
		GameObject.Find("PlayerData").GetComponent<PlayerData>().TaylorPoints = 45;
		ClickOn("pauseButton");
		ClickOn("HOME");
		Run("wait 0.2");
		Assert.Contains("level 1 Home", output);
		Assert.Contains("2TaylorPoints\t45", Prefs());
		// Exactly one PlayerData after going Home: the one StartAt made is reused, not joined by a
		// copy.
		Assert.Single(Engine.Objects, o => o.name == "PlayerData");
		Assert.Equal(1, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void SaveAndExitSavesAndQuits()
	{
		StartAt("HabitacioTaylor", "i LastPlayer 1");
		GameObject.Find("PlayerData").GetComponent<PlayerData>().TaylorPoints = 12;
		Run("key escape");
		ClickOn("SAVE & EXIT");
		Assert.Contains("quit", output);
		Assert.Contains("1TaylorPoints\t12", Prefs());
		// After the quit, a further command is expected to report false.
		Assert.False(Player.Run("wait 1"));
	}

	static GameObject ShownNeed()
	{
		// Assert.Single fails when no need icon or more than one is enabled under any NeedsHolder,
		// which is how the one-pet-at-a-time rule is checked.
		return Assert.Single(Engine.Objects, o => o.transform.parent != null && o.transform.parent.name == "NeedsHolder" && o.renderer.enabled);
	}

	[Fact]
	public void OnePetAtATimeShowsANeedAndKeepsItInTheNextLevel()
	{
		StartAt("Street", "i LastPlayer 1", "s LastSelectedVippet Taylor", "s LastScene Habitacio");
		// The random seed set in Game's constructor keeps which pet shows a need the same on every
		// run.
		Run("wait 30");
		GameObject icon = ShownNeed();
		string pet = icon.transform.root.name;
		Assert.Contains("VippetShowingANeed\t" + pet, Prefs());
		ClickOn("peluqueriaShortCut");
		Run("wait 2");
		Assert.Contains("level 4 Peluqueria", output);
		GameObject again = ShownNeed();
		// Pet and icon names are compared together, so the same pet must show the same need after
		// the level change.
		Assert.Equal(pet + " " + icon.name, again.transform.root.name + " " + again.name);
		NoErrors();
	}

	[Fact]
	public void EachSlotKeepsItsOwnPointsInTheHud()
	{
		StartAt("HabitacioTaylor", "i LastPlayer 1", "i 1TaylorPoints 5", "i 2TaylorPoints 500");
		Run("tap Taylor", "tap BolDeMenjar", "wait 3");
		string hud = Screen.First(s => s.Contains("Taylor: "));
		// "Taylor: " is 8 characters, so a line ending "Taylor: 7" parses to 7.
		int points = int.Parse(hud.Substring(hud.IndexOf("Taylor: ") + 8));
		// Slot 1 started at 5 and slot 2 at 500. A value from 6 to 100 shows that feeding raised
		// slot 1 and that the HUD did not show slot 2.
		Assert.InRange(points, 6, 100);
		Run("tap Taylor", "tap sortida", "wait 4");
		Assert.Contains("1TaylorPoints\t" + GameObject.Find("PlayerData").GetComponent<PlayerData>().TaylorPoints, Prefs());
		Assert.Contains("2TaylorPoints\t500", Prefs());
	}

	[Fact]
	public void TheLoadingScreenStandsInFrontOfTheCameraDuringALoad()
	{
		StartAt("Street", "i LastPlayer 1", "s LastSelectedVippet Taylor", "s LastScene Habitacio");
		Run("tap Taylor", "tap Mansion");
		// Polls in 0.1 s steps, at most 300 times (30 s), until Loading has a renderer or is
		// reported active and visible.
		for (int i = 0; i < 300 && !GameObject.Find("Loading").renderer && !Player.Where("Loading").EndsWith("active visible"); i++) Run("wait 0.1");
		Transform loading = GameObject.Find("Loading").transform, cam = Camera.main.transform;
		Assert.Equal(cam, loading.parent);
		Assert.Equal(new Vector3(0, 0, 2), loading.localPosition);
		// Local (0,0,2) under the camera means two units along the camera's forward in world
		// space.
		Assert.Equal(Pos("Main Camera") + cam.forward * 2, loading.position);
	}
}
