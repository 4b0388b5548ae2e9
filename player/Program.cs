using System;

/// Starts the game at level 0 and reads the typed commands, one a line, until quit or the end of input.
public static class Program
{
	public static int Main(string[] args)
	{
		int width = 1024, height = 768;
		string prefs = "PlayerPrefs.txt";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--screen")
			{
				string[] wh = args[i + 1].Split('x');
				width = int.Parse(wh[0]);
				height = int.Parse(wh[1]);
			}
			else if (args[i] == "--prefs") prefs = args[i + 1];
		}
		Player.Start(prefs, width, height, Console.WriteLine);
		string line;
		while ((line = Console.ReadLine()) != null && Player.Run(line)) { }
		Player.Quit();
		return 0;
	}
}
