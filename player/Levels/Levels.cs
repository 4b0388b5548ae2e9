/*
 * Names and the builders in Register are paired by index, and each pair is added to Engine.Levels
 * in that order. Splash is index 0, and it hands control to Home by name.
 */
using System;
using UnityEngine;

/// The level table in build order; each builder makes only what its scripts look up or read.
public static partial class Levels
{
	public static readonly string[] Names = { "Splash", "Home", "VippetSelection", "Street", "Peluqueria", "HabitacioAlex", "HabitacioGwen", "HabitacioJuliet", "HabitacioLadyGigi", "HabitacioNyla", "HabitacioTaylor", "AR" };

	public static void Register()
	{
		// This must list the builders in the same order as Names. The loop runs Names.Length
		// times, so a shorter array would throw and a reordered one would bind scenes to the wrong
		// names.
		Action[] builders = { Splash, Home, VippetSelection, Street, Peluqueria, () => Habitacio("Alex"), () => Habitacio("Gwen"), () => Habitacio("Juliet"), () => Habitacio("LadyGigi"), () => Habitacio("Nyla"), () => Habitacio("Taylor"), AR };
		for (int i = 0; i < Names.Length; i++) Engine.Levels.Add(new System.Collections.Generic.KeyValuePair<string, Action>(Names[i], builders[i]));
	}

	public static void Splash()
	{
		Build.MainCamera(new Vector3(0, 1, -10), new Vector3(0, 1, 0));
		// After 3 seconds the splash loads "Home", which has to match an entry in Names.
		Build.Add<SplashScreen>(Build.Obj("SplashScreen"), s => { s.waitSeconds = 3; s.levelToLoad = "Home"; });
		Build.Add<CheckSys>(Build.Obj("CheckSys"));
	}
}
