/*
 * Checks three scripts outside any level. Languages looks up text according to the LANG variable.
 * PlayerData keeps and saves points per slot. VippetNeeds lets only one pet at a time show a need,
 * shared through PlayerPrefs. The PlayerData tests build the object from its prefab with given
 * pref lines and run one frame before using it.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// Scripts the levels rest on, run on the engine stand-in: Languages, PlayerData, VippetNeeds.
public class ScriptTests : Game
{
	[Fact]
	public void LanguagesGivesTheSystemLanguageElseEnglishAndNullForAnUnknownKey()
	{
		// A Spanish LANG gets Spanish text, while French and Swedish both fall back to English. A
		// key missing from the table, or a null key, gives null.
		Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
		Assert.Equal("VOLVER", Languages.GetText("Back"));
		Assert.Equal("Introduce un nuevo nombre.", Languages.GetText("New Name"));
		Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
		Assert.Equal("Please, insert a new name.", Languages.GetText("New Name"));
		Environment.SetEnvironmentVariable("LANG", "sv_SE.UTF-8");
		Assert.Equal("Time: ", Languages.GetText("Tiempo"));
		Assert.Null(Languages.GetText("Slots busy"));
		Assert.Null(Languages.GetText(null));
	}

	/// PlayerData made from its prefab, as Home makes it; its Start reads the slot in LastPlayer.
	PlayerData Data(params string[] prefLines)
	{
		Start(1024, 768, prefLines);
		GameObject go = (GameObject)Object.Instantiate(Levels.PlayerDataPrefab());
		// The frame lets Start run before the component is returned.
		Player.Frames(1);
		return go.GetComponent<PlayerData>();
	}

	[Fact]
	public void PointsGoToTheSelectedPetAndNeverBelowZero()
	{
		PlayerData data = Data("i LastPlayer 1", "s 1LastSelectedVippet Gwen", "i 1GwenPoints 5", "i 1AlexPoints 7");
		// points is the text of the selected pet's count, so it follows vippet: 5 for Gwen, then 2
		// for LadyGigi.
		Assert.Equal("5", data.points);
		data.IncreasePoints(3);
		Assert.Equal(8, data.GwenPoints);
		Assert.Equal(7, data.AlexPoints);
		data.vippet = "LadyGigi";
		data.IncreasePoints(2);
		Assert.Equal(2, data.LadyGigiPoints);
		Assert.Equal("2", data.points);
		// Taking 10 from 2 stops at 0, and the other pets' counts are untouched.
		data.DecreasePoints(10);
		Assert.Equal(0, data.LadyGigiPoints);
		Assert.Equal("0", data.points);
		Assert.Equal(8, data.GwenPoints);
		NoErrors();
	}

	[Fact]
	public void SavedPointsLoadBackForTheSameSlotOnly()
	{
		PlayerData data = Data("i LastPlayer 2", "i 1TaylorPoints 99", "s 1LastSelectedVippet Juliet");
		data.vippet = "Taylor";
		data.IncreasePoints(12);
		// Saving with LastPlayer 2 writes only keys prefixed with 2, so 1TaylorPoints keeps 99.
		data.SavePoints();
		Assert.Contains("i\t2TaylorPoints\t12", Prefs());
		Assert.Contains("i\t1TaylorPoints\t99", Prefs());
		data.numPlayer = 1;
		// LoadPuntos reads the slot in numPlayer and restores both the points and the last pet for
		// that slot.
		data.LoadPuntos();
		Assert.Equal(99, data.TaylorPoints);
		Assert.Equal("Juliet", data.vippet);
		data.numPlayer = 2;
		data.LoadPuntos();
		Assert.Equal(12, data.TaylorPoints);
		Assert.Equal("Taylor", data.vippet);
		Assert.Equal("12", data.points);
		NoErrors();
	}

	static bool[] Icons(GameObject pet)
	{
		// The icon order is Eat, Sleep, Play, Comb, so need 2 is the third entry.
		return new[] { "Eat", "Sleep", "Play", "Comb" }.Select(n => pet.transform.Find("NeedsHolder/" + n).renderer.enabled).ToArray();
	}

	[Fact]
	public void AShownNeedKeepsOtherPetsFromShowingOneAndCoveringItClearsTheKeys()
	{
		Start();
		GameObject alex = Build.Pet("Alex", new Vector3(-1, 0, 0)), gwen = Build.Pet("Gwen", new Vector3(1, 0, 0));
		// A nextNeedTime of 100 keeps either pet from raising a need by itself during the test.
		VippetNeeds a = Build.Add<VippetNeeds>(alex, n => { n.nextNeedTimeIncrement = 10; n.nextNeedTime = 100; });
		VippetNeeds g = Build.Add<VippetNeeds>(gwen, n => { n.nextNeedTimeIncrement = 10; n.nextNeedTime = 100; });
		Player.Frames(1);
		a.need = 2;
		a.ShowNeed();
		Assert.Equal(new[] { false, false, true, false }, Icons(alex));
		Assert.Equal("Alex", PlayerPrefs.GetString("VippetShowingANeed"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowingANeed"));
		Assert.Equal(2, PlayerPrefs.GetInt("AlexNeed"));
		// Gwen's need time is due now, but while Alex's need is shown Gwen shows nothing, and its
		// time is pushed past the current time.
		g.nextNeedTime = 0;
		Player.Frames(1);
		Assert.DoesNotContain(true, Icons(gwen));
		Assert.True(g.nextNeedTime > Time.time);
		// Covering clears the shared keys and sets AlexNeed to -1, which frees other pets to show
		// needs.
		a.CoverNeed(2);
		Assert.DoesNotContain(true, Icons(alex));
		Assert.Equal("", PlayerPrefs.GetString("VippetShowingANeed"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowingANeed"));
		Assert.Equal(-1, PlayerPrefs.GetInt("AlexNeed"));
		Assert.True(a.nextNeedTime > Time.time);
		NoErrors();
	}
}
