using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from a clean engine at level 0 and its own PlayerPrefs file, and drives the game with the player's commands.
public abstract class Game : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	protected readonly List<string> output = new List<string>();

	protected Game()
	{
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		UnityEngine.Random.InitState(1);
	}

	/// Starts the player, with prefs lines ("i key value" / "s key value") written first.
	protected void Start(int width = 1024, int height = 768, params string[] prefLines)
	{
		File.WriteAllLines(prefs, prefLines.Select(l => string.Join("\t", l.Split(new[] { ' ' }, 3))));
		Player.Start(prefs, width, height, output.Add);
	}

	/// Starts at a level as if Home had been passed: the PlayerData object made from its prefab, then the level loaded.
	protected void StartAt(string level, params string[] prefLines)
	{
		Start(1024, 768, prefLines);
		GameObject data = (GameObject)Object.Instantiate(Levels.PlayerDataPrefab());
		data.name = "PlayerData";
		Player.Frames(1);
		Engine.LoadNow(level);
		Run("wait 0.1");
	}

	protected void Run(params string[] commands) { foreach (string c in commands) Player.Run(c); }

	protected IEnumerable<string> Screen { get { return Player.Show(); } }

	/// The first drawn item whose text contains the given text: its centre in screen pixels (y from the top).
	protected string At(string text)
	{
		string item = Player.Show().First(s => s.Contains(text));
		int[] r = item.Split(' ')[1].Split(',').Select(int.Parse).ToArray();
		return (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2);
	}

	protected void ClickOn(string text) { Run("click " + At(text)); }

	protected string Prefs()
	{
		PlayerPrefs.Save();
		return File.ReadAllText(prefs);
	}

	protected void NoErrors() { Assert.DoesNotContain(output, l => l.StartsWith("error")); }

	public void Dispose() { if (File.Exists(prefs)) File.Delete(prefs); }
}
