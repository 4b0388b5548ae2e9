/*
 * Tests for the Home menu, each from a fresh Start. Each test waits out the splash, types a name
 * into the field and presses Go. It then checks the slot chosen, the prefs written, the PlayerData
 * loaded, and the messages and windows drawn. Fixed click points reach the players window's close
 * box and slot rows, while other buttons are found by their drawn text through ClickOn. Some tests
 * set LANG before Home loads to pick the menu language, overriding the English one set in Game's
 * constructor.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// The Home level: the name field and slots, messages, the players window, instructions, links and language (the splash is in SplashTests).
public class HomeTests : Game
{
	/// The players window is a 600x400 group centred on a 1024x768 screen: slot rows 65 px apart.
	const string PlayersClose = "click 737 249";
	/// <summary>
	/// Row y starts at 349 and grows 65 px per slot: 349, 414, 479. Select buttons sit at x 457 and
	/// delete buttons at x 727.
	/// </summary>
	static string SelectSlot(int n) { return "click 457 " + (349 + 65 * (n - 1)); }
	static string DeleteSlot(int n) { return "click 727 " + (349 + 65 * (n - 1)); }

	/// <summary>
	/// The 3.5 s wait lets the splash pass so that Home is the loaded level before any click.
	/// </summary>
	void Home(params string[] prefLines)
	{
		Start(1024, 768, prefLines);
		Run("wait 3.5");
		Assert.Equal("Home", Application.loadedLevelName);
	}

	void Name(string name)
	{
		ClickOn("field");
		// Fifteen backspaces clear any name already in the field, such as the last player's,
		// before typing.
		Run("key backspace 15", "type " + name);
	}

	void Go()
	{
		ClickOn("goButton");
		Run("wait 0.1");
	}

	[Fact]
	public void NewPlayerTakesSlotOneAndLoadsTheSelectionBehindTheLoadingScreen()
	{
		Home();
		Assert.DoesNotContain(Screen, s => s.Contains("pauseButton"));
		Name("Ana");
		Go();
		// The loading screen hangs under the main camera and is visible before VippetSelection
		// loads, which happens within the next second.
		Assert.Contains("Main Camera/Loading(Clone)", Player.Where("Loading(Clone)"));
		Assert.EndsWith("active visible", Player.Where("Loading(Clone)"));
		Assert.DoesNotContain("level 2 VippetSelection", output);
		Run("wait 1");
		Assert.Contains("level 2 VippetSelection", output);
		Assert.Contains("s\tPlayer1Name\tAna", Prefs());
		Assert.Contains("i\tLastPlayer\t1", Prefs());
		Assert.Equal(1, GameObject.Find("PlayerData").GetComponent<PlayerData>().numPlayer);
		NoErrors();
	}

	[Theory]
	[InlineData("Bea", 2, 700)]
	[InlineData("Cel", 1, 0)]
	public void AStoredNameReusesItsSlotElseTheLowestFreeSlotTakesIt(string name, int slot, int points)
	{
		// Slot 2 holds Bea with 700 Alex points, and slot 3 holds Dan. Typing Bea reuses slot 2
		// and its 700 points. The new name Cel takes slot 1, the lowest free one, with 0 points.
		// Neither case overwrites the names already stored.
		Home("s Player2Name Bea", "s Player3Name Dan", "i LastPlayer 3", "i 2AlexPoints 700", "i 3AlexPoints 300");
		Name(name);
		Go();
		Assert.Contains("i\tLastPlayer\t" + slot, Prefs());
		Assert.Equal(name, PlayerPrefs.GetString("Player" + slot + "Name"));
		Assert.Equal("Bea", PlayerPrefs.GetString("Player2Name"));
		Assert.Equal("Dan", PlayerPrefs.GetString("Player3Name"));
		Assert.Equal(points, GameObject.Find("PlayerData").GetComponent<PlayerData>().AlexPoints);
	}

	[Fact]
	public void NoNameShowsTheNewNameMessageAndItsButtonGivesTheMenuBack()
	{
		Home();
		Go();
		// An empty field gives the message as a button, and pressing it closes the message.
		Assert.Contains(Screen, s => s.StartsWith("button") && s.EndsWith("Please, insert a new name."));
		ClickOn("Please, insert a new name.");
		Run("wait 0.1");
		Assert.DoesNotContain(Screen, s => s.Contains("messageWindow"));
		// Two spaces are treated like no name.
		Name("  ");
		Go();
		Assert.Contains(Screen, s => s.Contains("messageWindow"));
		Run("click 737 284", "wait 0.1");
		Name("Ana");
		Go();
		Run("wait 1");
		Assert.Contains("level 2 VippetSelection", output);
		NoErrors();
	}

	[Fact]
	public void AFourthNameWithThreeSlotsStoredShowsSlotsBusy()
	{
		Home("s Player1Name Ana", "s Player2Name Bea", "s Player3Name Cel", "i LastPlayer 2");
		Name("Dan");
		Go();
		// Screen lines show newlines as backslash-n, so the two-line message is matched in that
		// form.
		Assert.Contains(Screen, s => s.Contains("All user slots are busy,\\nremove one to create a new."));
		// The wait shows that no level load follows, and Dan is never stored.
		Run("wait 1.5");
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.DoesNotContain("Dan", Prefs());
		NoErrors();
	}

	[Fact]
	public void PlayersWindowPutsTheChosenNameInTheFieldAndLoadsItsPoints()
	{
		Home("s Player1Name Ana", "s Player2Name Bea", "i LastPlayer 1", "i 2AlexPoints 40", "s 2LastSelectedVippet Alex");
		Assert.Contains(Screen, s => s.StartsWith("field") && s.EndsWith(" Ana"));
		ClickOn("playersButton");
		Run("wait 0.1");
		// Each label line is "label rect text", so splitting into three keeps the text whole.
		// Empty slot 3 reads NEW PLAYER.
		Assert.Equal(new[] { "Ana", "Bea", "NEW PLAYER" }, Screen.Where(s => s.StartsWith("label")).Select(s => s.Split(new[] { ' ' }, 3)[2]));
		Run(SelectSlot(2), "wait 0.1");
		Assert.Contains(Screen, s => s.StartsWith("field") && s.EndsWith(" Bea"));
		Assert.DoesNotContain(Screen, s => s.Contains("selectPlayer"));
		PlayerData data = GameObject.Find("PlayerData").GetComponent<PlayerData>();
		Assert.Equal(2, data.numPlayer);
		// The 40 matches slot 2's Alex points, and Alex is the pet stored as that slot's last
		// selection.
		Assert.Equal("40", data.points);
		ClickOn("playersButton");
		// The close box shuts the window without picking a slot.
		Run("wait 0.1", PlayersClose, "wait 0.1");
		Assert.DoesNotContain(Screen, s => s.Contains("selectPlayer"));
		NoErrors();
	}

	[Fact]
	public void DeleteAsksFirstAndYesFreesTheSlotWhileNoKeepsIt()
	{
		Home("s Player1Name Ana", "s Player2Name Bea", "i LastPlayer 1", "i 1AlexPoints 40");
		ClickOn("playersButton");
		Run("wait 0.1", DeleteSlot(1), "wait 0.1");
		Assert.Contains(Screen, s => s.EndsWith("Delete 'Ana'?"));
		ClickOn("NO");
		Run("wait 0.1");
		Assert.Contains(Screen, s => s.StartsWith("label") && s.EndsWith(" Ana"));
		Assert.Equal("Ana", PlayerPrefs.GetString("Player1Name"));
		// After NO, a second delete confirmed with YES removes the name and its points keys. Slot
		// 1 then reads NEW PLAYER and slot 2 is untouched.
		Run(DeleteSlot(1), "wait 0.1");
		ClickOn("YES");
		Run("wait 0.1");
		Assert.Equal(new[] { "NEW PLAYER", "Bea", "NEW PLAYER" }, Screen.Where(s => s.StartsWith("label")).Select(s => s.Split(new[] { ' ' }, 3)[2]));
		Assert.DoesNotContain("Player1Name", Prefs());
		Assert.DoesNotContain("1AlexPoints", Prefs());
		// Deleting an empty slot asks for no confirmation.
		Run(DeleteSlot(3), "wait 0.1");
		Assert.DoesNotContain(Screen, s => s.Contains("areYouSure"));
		NoErrors();
	}

	/// <summary>
	/// The back button's top y, read from its rect. Scrolling down lowers it, so smaller values
	/// mean further down.
	/// </summary>
	int BackY { get { return int.Parse(Screen.First(s => s.EndsWith("backButton")).Split(' ')[1].Split(',')[1]); } }

	[Fact]
	public void InstructionsShowFiveParagraphsScrollWithinBoundsAndBackGivesTheMenu()
	{
		Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
		Home();
		ClickOn("instructionsButton");
		Run("wait 0.1");
		string[] labels = Screen.Where(s => s.StartsWith("label")).ToArray();
		Assert.Contains(labels, s => s.Contains("EL JUEGO DE LAS VIP PETS CONSISTE EN DARLES DE COMER"));
		// The Instructions text separates paragraphs with #. Five of them must each end some
		// label, compared with newlines in their escaped screen form.
		Assert.Equal(5, Languages.GetText("Instructions").Split('#').Count(p => labels.Any(s => s.EndsWith(p.Replace("\n", "\\n")))));
		Assert.Contains(labels, s => s.EndsWith("SOLO 3 JUGADORES"));
		Assert.Contains(labels, s => s.EndsWith("VOLVER"));
		int top = BackY;
		// A 300 px upward drag scrolls about 300 px, within ±5.
		Run("touch 500 600", "touch 500 300", "wait 1.5");
		Assert.InRange(BackY, top - 305, top - 295);
		// A further 650 px drag would reach top - 950, but scrolling stops near top - 720.
		Run("lift", "touch 500 700", "touch 500 50", "lift", "wait 2");
		Assert.InRange(BackY, top - 725, top - 715);
		// A downward drag of 750 px returns exactly to the top and no further.
		Run("touch 500 10", "touch 500 760", "lift", "wait 2");
		Assert.Equal(top, BackY);
		ClickOn("backButton");
		Run("wait 0.1");
		Assert.DoesNotContain(Screen, s => s.Contains("instructionsBackground"));
		Go();
		// The menu works again after Back: Go with no name shows the message.
		Assert.Contains(Screen, s => s.Contains("messageWindow"));
		NoErrors();
	}

	[Fact]
	public void LinkButtonsOpenTheirUrls()
	{
		Home();
		foreach (string b in new[] { "publisherLogo", "petsLogo", "videoButton", "socialButton" }) ClickOn(b);
		Assert.Equal(4, output.Count(l => l.StartsWith("open URL http")));
		NoErrors();
	}

	/// <summary>
	/// Going by the expected strings, Catalan shows the Spanish new-name message and Japanese keeps
	/// English for both messages. German and Italian translate only the slots message.
	/// </summary>
	[Theory]
	[InlineData("ca_ES.UTF-8", "Por favor, introduce un nuevo nombre.", "Todos los espacios de usuario están ocupados.")]
	[InlineData("de_DE.UTF-8", "Please, insert a new name.", "Alle Benutzer-Slots sind belegt.")]
	[InlineData("it_IT.UTF-8", "Please, insert a new name.", "Tutte le posizioni di utente sono occupate.")]
	[InlineData("ja_JP.UTF-8", "Please, insert a new name.", "All user slots are busy,")]
	public void MenuMessagesFollowTheSystemLanguage(string lang, string newName, string slotsBusy)
	{
		Environment.SetEnvironmentVariable("LANG", lang);
		Home("s Player1Name Ana", "s Player2Name Bea", "s Player3Name Cel");
		// An empty name only clears the field, so Go meets the new-name message. Dan then fails
		// because all three slots are taken.
		Name("");
		Go();
		Assert.Contains(Screen, s => s.EndsWith(newName));
		ClickOn(newName);
		Name("Dan");
		Go();
		Assert.Contains(Screen, s => s.Contains(slotsBusy));
		NoErrors();
	}
}
