/*
 * Tests for the pet selection hall, loaded through StartAt. They cover the story panel and its
 * Skip, and tapping pets with the spotlight, step forward, name card and Go button. They also
 * cover locked pets and the blocked window with the points still needed in the current slot, and
 * Go saving the choice and loading Street behind the loading screen. Helpers look up components by
 * object name, check the name letters' state and project a pet's collider to screen pixels for
 * press-and-move gestures. Another helper reads the blocked window's text from the drawn screen
 * lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HallTests : Game
{
	/// <summary>
	/// A missing object makes this throw, since the null from GameObject.Find is dereferenced.
	/// </summary>
	static T Of<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	void Skip()
	{
		// The half second after the click lets the story close before the next check.
		ClickOn("Skip");
		Run("wait 0.5");
	}

	/// Whether every name letter of the pet is shown or hidden.
	bool Letters(string pet, string state) { return Enumerable.Range(1, pet.Length).All(l => Player.Where(pet + l).EndsWith(state)); }

	/// Where the main camera sees the pet, in screen pixels (y from the top).
	static string OnPet(string pet)
	{
		// The Collider child is projected, not the pet root. WorldToScreenPoint measures y from
		// the bottom, so y is flipped against Screen.height to match the top-origin click
		// commands, and both values are truncated to whole pixels.
		Vector3 s = Camera.main.WorldToScreenPoint(GameObject.Find(pet).transform.Find("Collider").position);
		return (int)s.x + " " + (int)(UnityEngine.Screen.height - s.y);
	}

	/// The blocked window's text, or null when it is not shown.
	string Blocked() { return Screen.Where(s => s.Contains("is blocked")).Select(s => s.Substring(s.IndexOf(' ', 6) + 1)).FirstOrDefault(); }

	[Fact]
	public void StoryShowsWithSkipAndSkipLetsThePetsActWithMusicAndPause()
	{
		StartAt("VippetSelection", "i LastPlayer 1");
		Assert.Contains(Screen, s => s.StartsWith("label") && s.EndsWith(Languages.GetText("Historia")));
		Assert.Contains(Screen, s => s.StartsWith("button") && s.EndsWith(" Skip"));
		Assert.DoesNotContain(Screen, s => s.EndsWith("pauseButton"));
		Run("tap Taylor", "wait 1");
		// Tapping a pet while the story is up lights nothing, and the camera's music is still off.
		Assert.Null(Of<FocoIlumina>("Blob Light Projector").focusTarget);
		Assert.False(Camera.main.audio.enabled);

		Skip();
		Assert.Null(GameObject.Find("HistoriaVippets"));
		Assert.DoesNotContain(Screen, s => s.EndsWith(" Skip"));
		// The pause button appears only after Skip, at x 950 in a 64x64 cell near the right edge
		// of the 1024-wide screen.
		Assert.Contains(Screen, s => s.StartsWith("button 950,0,64,64 pauseButton"));
		Assert.True(Camera.main.audio.enabled);
		Assert.True(Of<Animation>("Stage").IsPlaying("Take 001") && Of<Animation>("Curtain").enabled);
		GameObject[] pets = new[] { "Alex", "Gwen", "Juliet", "LadyGigi", "Nyla", "Taylor" }.Select(GameObject.Find).ToArray();
		// All six pets need their selection script and collider enabled to be tappable.
		Assert.True(pets.All(v => v.GetComponent<VippetInSelectionHall>().enabled && v.transform.Find("Collider").GetComponent<Collider>().enabled));
		// Their first bark does not leave the running sound looping on pets that stand still.
		Run("wait 0.5");
		Assert.DoesNotContain(pets, v => v.audio.loop);
		NoErrors();
	}

	[Fact]
	public void StoryLinkButtonsOpenTheirUrls()
	{
		StartAt("VippetSelection");
		ClickOn("videoButton");
		ClickOn("socialButton");
		Assert.Contains("open URL https://video.example/user/examplechannel", output);
		Assert.Contains("open URL http://social.example/pages/examplepage", output);
		// The link buttons leave the story open.
		Assert.NotNull(GameObject.Find("HistoriaVippets"));
		NoErrors();
	}

	[Fact]
	public void TappedPetIsLitStepsForwardShowsNameCardAndGoAndAnotherSendsItBack()
	{
		StartAt("VippetSelection", "i LastPlayer 1");
		Skip();
		// Before any choice, Go is active but hidden at its holder's local position.
		Assert.Contains("GoHolder/Go 0,0.1,-2.5 active hidden", Player.Where("Go"));
		// A press on one pet released on another chooses neither.
		Run("press " + OnPet("Alex"), "move " + OnPet("Gwen"), "release", "wait 1");
		Assert.Null(Of<FocoIlumina>("Blob Light Projector").focusTarget);
		Run("tap Taylor", "wait 0.2");
		FocoIlumina foco = Of<FocoIlumina>("Blob Light Projector");
		Assert.Equal("Taylor", foco.focusTarget.name);
		// The projector and both light renderers turn on once the spotlight has a target.
		Assert.True(foco.projector.enabled && foco.foco.renderer.enabled && foco.focoB.renderer.enabled);
		Run("wait 1.8");
		// About two seconds after the tap, the chosen pet stands near z = -1, in front of the row
		// at z = 0.
		Assert.InRange(GameObject.Find("Taylor").transform.position.z, -1.1f, -0.9f);
		VippetsNames names = Of<VippetsNames>("VippetsNames");
		Assert.Equal("TaylorHolder", names.holderToShow.name);
		Assert.Equal(3, names.animation["Take 001"].speed);
		Assert.True(Letters("Taylor", "visible") && Letters("Alex", "hidden"));
		Assert.Contains("Apareix", output);
		Assert.Contains(Screen, s => s.StartsWith("texture") && s.EndsWith("fitxaTaylor"));
		Assert.Contains(Screen, s => s.StartsWith("label") && s.EndsWith(Languages.GetText("FitxaTextTaylor")));
		Assert.EndsWith("active visible", Player.Where("Go"));
		Assert.Equal("Taylor", Of<PlayerData>("PlayerData").vippet);

		// A second tap swaps everything. Taylor returns to z near 0 and its card and letters hide,
		// while the spotlight and PlayerData follow Alex.
		Run("tap Alex", "wait 3");
		Assert.InRange(GameObject.Find("Taylor").transform.position.z, -0.1f, 0.1f);
		Assert.InRange(GameObject.Find("Alex").transform.position.z, -1.1f, -0.9f);
		Assert.DoesNotContain(Screen, s => s.EndsWith("fitxaTaylor"));
		Assert.Contains(Screen, s => s.EndsWith("fitxaAlex"));
		Assert.True(Letters("Alex", "visible") && Letters("Taylor", "hidden"));
		Assert.Equal("Alex", foco.focusTarget.name);
		Assert.Equal("Alex", Of<PlayerData>("PlayerData").vippet);
		NoErrors();
	}

	[Fact]
	public void LockedNylaOpensTheBlockedWindowGoStaysHiddenAndItsCloseBoxClosesIt()
	{
		StartAt("VippetSelection", "i LastPlayer 1");
		Skip();
		Run("tap Taylor", "wait 2", "tap Nyla", "wait 2");
		// Slot 1 has no points stored, so the full amounts for both pets are still shown as
		// needed.
		Assert.Equal("Nyla is blocked, to unblock her you must win 1000 points with Alex and 1000 points more with Taylor", Blocked());
		Assert.Contains(Screen, s => s.EndsWith("fitxaNyla"));
		Assert.EndsWith("hidden", Player.Where("Go"));
		// A blocked pet is not taken as the choice, so PlayerData keeps the Taylor tapped before.
		Assert.Equal("Taylor", Of<PlayerData>("PlayerData").vippet);
		// The close box is the first button drawn after the blocked text. Its centre comes from
		// x,y,width,height the same way Game.At computes it.
		string close = Screen.SkipWhile(s => !s.Contains("is blocked")).First(s => s.StartsWith("button"));
		int[] r = close.Split(' ')[1].Split(',').Select(int.Parse).ToArray();
		Run("click " + (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2), "wait 0.1");
		Assert.Null(Blocked());
		Run("tap Alex", "wait 2");
		Assert.EndsWith("visible", Player.Where("Go"));
		NoErrors();
	}

	[Fact]
	public void LockedLadyGigiCountsOnlyThisSlotsPointsStillNeeded()
	{
		StartAt("VippetSelection", "i LastPlayer 2", "i 1JulietPoints 1000", "i 1GwenPoints 1000", "i 2JulietPoints 1200", "i 2GwenPoints 900");
		Skip();
		Run("tap LadyGigi", "wait 2");
		// Only slot 2 is counted and slot 1's 1000s are ignored. Gwen's 900 leaves 100 still
		// needed, and Juliet's 1200 already covers her share, so it shows 0 rather than a negative
		// number.
		Assert.Equal("Lady Gigi is blocked, to unblock her you must win 100 points with Gwen and 0 points more with Juliet", Blocked());
		Assert.EndsWith("hidden", Player.Where("Go"));
		NoErrors();
	}

	[Fact]
	public void UnlockedNylaIsChosenLikeAnyPet()
	{
		// With 1000 points on both pets that the blocked text names, slot 1 meets Nyla's
		// condition.
		StartAt("VippetSelection", "i LastPlayer 1", "i 1AlexPoints 1000", "i 1TaylorPoints 1000");
		Skip();
		Run("tap Nyla", "wait 2");
		Assert.Null(Blocked());
		Assert.EndsWith("visible", Player.Where("Go"));
		Assert.Equal("Nyla", Of<PlayerData>("PlayerData").vippet);
		NoErrors();
	}

	[Fact]
	public void GoSavesThePetAndTheSceneAndLoadsStreetBehindTheLoadingScreen()
	{
		StartAt("VippetSelection", "i LastPlayer 1");
		Skip();
		// Pressing Go before any pet is chosen must not load Street.
		Run("tap GoHolder", "wait 1.5");
		Assert.DoesNotContain("level 3 Street", output);
		Run("tap Taylor", "wait 2", "tap GoHolder", "wait 0.5");
		// Half a second after Go, the loading screen is up and the prefs are written, but Street
		// has not loaded yet. It appears within the following 0.6 s.
		Assert.EndsWith("active visible", Player.Where("Loading(Clone)"));
		Assert.DoesNotContain("level 3 Street", output);
		Assert.Contains("s\tLastSelectedVippet\tTaylor", Prefs());
		Assert.Contains("s\tLastScene\tVippetSelection", Prefs());
		Run("wait 0.6");
		Assert.Contains("level 3 Street", output);
		NoErrors();
	}
}
