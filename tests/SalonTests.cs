/*
 * Plays the Peluqueria level and its AR follow-on with Taylor selected and 25 points in slot 1.
 * The tests check walking, cushion selection, the wash zone that starts combing, the bubble game's
 * scoring and its end, and the ways out to Street and AR. Most bubble tests follow the same order:
 * Salon, StartCombing, a press on capCollider to make foam, Risen to wait for the bubbles and pick
 * one that a click will hit, then a click that pops it. ClickAt turns world points into screen
 * clicks, and Bubbles, Comb and Data are looked up afresh on each read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SalonTests : Game
{
	void Salon()
	{
		StartAt("Peluqueria", "i LastPlayer 1", "s LastSelectedVippet Taylor", "i 1TaylorPoints 25");
		// The one-second wait lets the level settle before the first command.
		Run("wait 1");
	}

	/// Plays tenths of a second until the condition holds, at most 20 s.
	void Until(System.Func<bool> done)
	{
		// Makes up to 200 waits of 0.1 s, 20 s in all. Unlike the room version it does not assert,
		// so if the condition never comes, the caller's next step is what fails.
		for (int i = 0; i < 200 && !done(); i++) Run("wait 0.1");
	}

	/// A click where the main camera sees a world point.
	void ClickAt(Vector3 w, string how = "click")
	{
		Vector3 s = Camera.main.WorldToScreenPoint(w);
		// Unity's screen y counts from the bottom, so it is flipped against Screen.height before
		// being sent; both coordinates are truncated to whole pixels.
		Run(how + " " + (int)s.x + " " + (int)(UnityEngine.Screen.height - s.y));
	}

	/// The bubble is the first thing a click on it hits.
	static bool Front(GameObject b)
	{
		RaycastHit hit;
		// Casts from the camera through the bubble's own screen point for up to 1000 units;
		// another bubble or collider in front makes the result false.
		return Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(b.transform.position)), out hit, 1000) && hit.collider.gameObject == b;
	}

	/// Once every bubble has risen, the first one that matches and that a click on it hits.
	GameObject Risen(System.Func<GameObject, bool> match)
	{
		// The release ends the press that was making bubbles. The wait and the loop then hold
		// until every bubble's collider is on, meaning all have risen.
		Run("release", "wait 1");
		Until(() => Bubbles.All(b => b.collider.enabled));
		// First throws when no risen bubble both matches and is in front, which fails the test.
		return Bubbles.First(b => match(b) && Front(b));
	}

	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }
	static PlayerData Data { get { return GameObject.Find("PlayerData").GetComponent<PlayerData>(); } }
	static PentinaVippet Comb { get { return Camera.main.GetComponent<PentinaVippet>(); } }
	/// <summary>
	/// Bubbles are found by the Bombolla tag across all engine objects, so the count includes any
	/// made since the last read.
	/// </summary>
	static GameObject[] Bubbles { get { return Engine.Objects.Where(o => o.tag == "Bombolla").ToArray(); } }

	/// Walks Taylor into the wash zone and starts combing.
	void StartCombing()
	{
		// The point -5, 0, -2 lies in the wash zone. After 4 s of walking, the start button is
		// tapped and 2 s let combing begin.
		ClickAt(new Vector3(-5, 0, -2));
		Run("wait 4", "tap 3DButton", "wait 2");
	}

	/// A bubble without a bug that one pop halves below the minimum size.
	static bool Small(GameObject b) { return !b.transform.Find("Bitxo").renderer.enabled && b.transform.localScale.x < 0.6f; }

	[Fact]
	public void ThePetArrivesSelectedAndFloorClicksWalkIt()
	{
		Salon();
		// The pet starts exactly on SpawnPoint and is already selected, so a floor click walks it
		// with no tap first.
		Assert.Equal(Pos("SpawnPoint"), Pos("Taylor"));
		Assert.Equal("Taylor", Camera.main.GetComponent<PeluqueriaCameraBehaviors>().selectedVippet.name);
		ClickAt(new Vector3(2, 0, 0));
		Run("wait 2");
		Assert.True(Vector3.Distance(new Vector3(2, 0, 0), Pos("Taylor")) < 0.3f);
		NoErrors();
	}

	[Fact]
	public void AFreeCushionTakesThePetAndATakenOneSwitchesToIt()
	{
		Salon();
		Run("tap StandingOnTop", "wait 1.5");
		Assert.True(GameObject.Find("StandingOnTop").GetComponent<StopVippet>().hasVippet);
		Run("tap Alex", "wait 0.2");
		PeluqueriaCameraBehaviors salon = Camera.main.GetComponent<PeluqueriaCameraBehaviors>();
		Assert.Equal("Alex", salon.selectedVippet.name);
		// Tapping the cushion that Taylor holds while Alex is selected logs Deselecciono and
		// switches the selection back to Taylor.
		Run("tap StandingOnTop");
		Assert.Contains("Deselecciono", output);
		Assert.Equal("Taylor", salon.selectedVippet.name);
		NoErrors();
	}

	[Fact]
	public void TheWashZoneShowsTheStartButtonWhichStartsCombing()
	{
		Salon();
		ClickAt(new Vector3(-5, 0, -2));
		Run("wait 1.6");
		Vector3 stopped = Pos("Taylor");
		// The pet stops short of x -5, at a point past -4 inside the zone. The plane shows only a
		// second later, while the pet stands still.
		Assert.True(stopped.x > -4);
		Assert.EndsWith("hidden", Player.Where("OptimalPlane"));
		Run("wait 1");
		Assert.Equal(stopped, Pos("Taylor"));
		Assert.EndsWith("visible", Player.Where("OptimalPlane"));
		Run("tap 3DButton", "wait 1");
		// Combing moves capCollider under the pet's VippetsCos, swaps the music and covers need 2.
		// The HUD then shows the points, the countdown and Back.
		Assert.StartsWith("Taylor/VippetsCos/", Player.Where("capCollider"));
		Assert.Equal("pentinaMusic", Camera.main.audio.clip.name);
		Assert.Contains("coverint need: 2, vippetNeed=", string.Join("\n", output));
		Assert.Contains(Screen, l => l.EndsWith(" Taylor: 25"));
		Assert.Contains(Screen, l => l.EndsWith(" Time: 88"));
		Assert.Contains(Screen, l => l.EndsWith(" Back"));
		Run("wait 2");
		// The countdown reads 88 one second after the tap and 86 two seconds later, so it drops by
		// one each second.
		Assert.Contains(Screen, l => l.EndsWith(" Time: 86"));
		NoErrors();
	}

	[Fact]
	public void DraggingOverThePetFoamsAndARisenBubblePopsForAPoint()
	{
		Salon();
		StartCombing();
		Vector3 head = Pos("capCollider");
		ClickAt(head, "press");
		// Drags off the head and back onto it so that the move over the pet happens while the
		// press is held; foam is emitted only during the drag.
		Run("move 520 470", "wait 0.3");
		ClickAt(head, "move");
		Run("wait 1");
		Assert.True(Comb.pinta.transform.Find("Espuma").particleEmitter.emit);
		Run("release");
		Assert.False(Comb.pinta.transform.Find("Espuma").particleEmitter.emit);
		GameObject bubble = Risen(b => !b.transform.Find("Bitxo").renderer.enabled);
		float size = bubble.transform.localScale.x;
		int count = Bubbles.Length;
		ClickAt(bubble.transform.position);
		Assert.Contains("pop from bombolla", output);
		// One pop gives one point, from 25 to 26, and splits the bubble: the list grows by one and
		// the clicked bubble is at half its scale.
		Assert.Equal(26, Data.TaylorPoints);
		Assert.Equal(count + 1, Bubbles.Length);
		Assert.Equal(size / 2, bubble.transform.localScale.x);
		NoErrors();
	}

	[Fact]
	public void ABubbleWithABugCostsTenAndTheBugFalls()
	{
		Salon();
		StartCombing();
		ClickAt(Pos("capCollider"), "press");
		Until(() => Bubbles.Any(b => b.transform.Find("Bitxo").renderer.enabled));
		GameObject bug = Risen(b => b.transform.Find("Bitxo").renderer.enabled);
		Transform bitxo = bug.transform.Find("Bitxo");
		ClickAt(bug.transform.position);
		// A bubble with a bug costs ten points, from 25 to 15.
		Assert.Equal(15, Data.TaylorPoints);
		float y = bitxo.position.y;
		Run("wait 0.3");
		// Within 0.3 s the bug is unparented and has fallen more than 0.1, while its bubble is
		// destroyed; Unity's bool test on a destroyed object is false. Half a second later the bug
		// is gone too.
		Assert.Null(bitxo.parent);
		Assert.True(bitxo.position.y < y - 0.1f);
		Assert.False(bug);
		Run("wait 0.5");
		Assert.False(bitxo);
		NoErrors();
	}

	[Fact]
	public void ABubbleHalvedBelowTheMinimumScoresOneAndGoes()
	{
		Salon();
		StartCombing();
		ClickAt(Pos("capCollider"), "press");
		Until(() => Bubbles.Any(Small));
		GameObject bubble = Risen(Small);
		ClickAt(bubble.transform.position);
		Run("wait 1.2");
		// Popping a small bubble splits it into two halves, and both are destroyed as too small.
		// The total is 25, plus 1 for the pop, plus 1 for each half.
		Assert.Equal(2, output.Count(l => l == "Destroyed because too small"));
		Assert.False(bubble);
		Assert.Equal(25 + 1 + 2, Data.TaylorPoints);
		NoErrors();
	}

	[Fact]
	public void AfterTheCountdownThePointsAreSavedAndTheSalonComesBack()
	{
		Salon();
		Vector3 start = Camera.main.transform.position;
		StartCombing();
		// Five points earned during combing must be in the save: 25 + 5 = 30.
		Data.IncreasePoints(5);
		// After 88 s combing is still running; only after 2 s more are the points saved and the
		// comb turned off.
		Run("wait 88");
		Assert.True(Comb.enabled);
		Run("wait 2");
		Assert.Contains("i\t1TaylorPoints\t30", Prefs());
		Assert.False(Comb.enabled);
		Assert.DoesNotContain(Screen, l => l.Contains("Time:"));
		Run("wait 3");
		// Three seconds later the camera is back within 0.05 of its start. The salon's camera
		// control, the pet collider, capCollider's place at the root, the music and the hidden
		// buttons are all restored.
		Assert.True(Vector3.Distance(start, Camera.main.transform.position) < 0.05f);
		Assert.True(Camera.main.GetComponent<PeluqueriaCameraBehaviors>().enabled);
		Assert.True(GameObject.Find("Taylor").transform.Find("Collider").collider.enabled);
		Assert.Null(GameObject.Find("capCollider").transform.parent);
		Assert.Equal("peluqueriaMusic", Camera.main.audio.clip.name);
		Assert.EndsWith("hidden", Player.Where("OptimalPlane"));
		Assert.EndsWith("hidden", Player.Where("3DButton"));
		// End BubblesGame is logged exactly once, so the round ends a single time.
		Assert.Equal(1, output.Count(l => l == "End BubblesGame"));
		NoErrors();
	}

	[Fact]
	public void BackEndsCombingAndAnotherRoundCanStart()
	{
		Salon();
		StartCombing();
		ClickOn("Back");
		Assert.Contains("End BubblesGame", output);
		// Back saves with no gain, so 1TaylorPoints stays at 25.
		Assert.Contains("i\t1TaylorPoints\t25", Prefs());
		Run("wait 4");
		StartCombing();
		Assert.True(Comb.enabled);
		Assert.Contains(Screen, l => l.EndsWith(" Time: 87"));
		// The second round restarts the countdown, at 87 after StartCombing's waits, and places
		// the camera at the pet plus pentinantDesfase.
		Assert.True(Vector3.Distance(Pos("Taylor") + Comb.pentinantDesfase, Camera.main.transform.position) < 0.1f);
		NoErrors();
	}

	[Fact]
	public void TheExitWalksThePetOutThroughTheDoorToStreet()
	{
		Salon();
		Run("tap ExitButton");
		Animation door = GameObject.Find("Porta").animation;
		Until(() => door.IsPlaying("Take 001"));
		// The door animation plays in reverse, at speed -1.
		Assert.Equal(-1, door["Take 001"].speed);
		// LastScene is written only after 2 s, and Street loads 2 s after that.
		Assert.DoesNotContain("s\tLastScene\tPeluqueria", Prefs());
		Run("wait 2");
		Assert.Contains("s\tLastScene\tPeluqueria", Prefs());
		Assert.DoesNotContain("level 3 Street", output);
		Run("wait 2");
		Assert.Contains("level 3 Street", output);
		NoErrors();
	}

	[Fact]
	public void TheCushionCoversTheCombNeedAndLoadsAR()
	{
		Salon();
		Run("tap StandingOnTop", "wait 1.5");
		// Sitting on the cushion covers need 3 and leaves a VippetShowingANeed key; 4 s later AR
		// loads.
		Assert.Contains("coverint need: 3, vippetNeed=", string.Join("\n", output));
		Assert.Contains("s\tVippetShowingANeed\t", Prefs());
		Run("wait 4");
		Assert.Contains("level 11 AR", output);
		NoErrors();
	}

	[Fact]
	public void ARShowsOnlyTheLastPetOnTheImageTargetAndItsBackButtonLoadsThePeluqueriaOnce()
	{
		StartAt("AR", "i LastPlayer 1", "s LastSelectedVippet Gwen");
		// Only the last selected pet sits under ImageTarget; the others stay inactive.
		Assert.StartsWith("ImageTarget/Gwen ", Player.Where("Gwen"));
		Assert.Contains("inactive", Player.Where("Taylor"));
		Assert.Contains("texture 10,10,100,50 arBack", Screen);
		ClickOn("arBack");
		Run("wait 0.5");
		// A single click must load Peluqueria and show loading only once.
		Assert.Equal(1, output.Count(l => l == "level 4 Peluqueria"));
		Assert.Equal(1, output.Count(l => l == "loading..."));
		NoErrors();
	}

	[Fact]
	public void ARFallsBackToTaylorWithNoLastPet()
	{
		StartAt("AR", "i LastPlayer 1");
		// With no LastSelectedVippet, the AR level logs that it forced Taylor and uses that pet.
		Assert.Contains("AR forced Taylor", output);
		Assert.StartsWith("ImageTarget/Taylor ", Player.Where("Taylor"));
		NoErrors();
	}
}
