using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// Does the Unity player's part: the level table, frames, typed input and what is on screen.
public static class Player
{
	/// A clean engine with the level table and screen size set, at level 0.
	public static void Start(string prefs, int width, int height, Action<string> output)
	{
		Engine.Reset(prefs);
		Screen.width = width;
		Screen.height = height;
		Engine.Output = output;
		Levels.Register();
		Engine.LoadNow(0);
	}

	static void Say(string line) { if (Engine.Output != null) Engine.Output(line); }

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// Plays n frames, stopping when the game quits.
	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
	}

	static void Mouse(bool down, float x, float y) { Input.SetMouse(down, x, Screen.height - y); }

	/// Runs one command; false once the player should stop.
	public static bool Run(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		Vector3 m = Input.mousePosition;
		switch (a[0])
		{
			case "wait": Frames((int)Math.Round(F(a[1]) * 30)); break;
			case "click": Click(F(a[1]), F(a[2])); break;
			case "press": Mouse(true, F(a[1]), F(a[2])); Frames(1); break;
			case "move": Mouse(Input.GetMouseButton(0), F(a[1]), F(a[2])); Frames(1); break;
			case "release": Input.SetMouse(false, m.x, m.y); Frames(1); break;
			case "touch":
				List<Vector2> points = new List<Vector2>();
				for (int i = 1; i + 1 < a.Length; i += 2) points.Add(new Vector2(F(a[i]), Screen.height - F(a[i + 1])));
				Input.SetTouches(points.ToArray());
				Frames(1);
				break;
			case "lift": Input.Lift(); Frames(1); break;
			case "tap": Tap(line.Trim().Substring(4).Trim()); break;
			case "type": Input.Type(line.TrimStart().Length > 5 ? line.TrimStart().Substring(5) : ""); Frames(1); break;
			case "key":
				if (a.Length > 1 && a[1] == "escape") Input.Key(KeyCode.Escape);
				else if (a.Length > 1 && a[1] == "backspace") Input.Type(new string('\b', a.Length > 2 ? int.Parse(a[2]) : 1));
				else { Say("unknown key"); break; }
				Frames(1);
				break;
			case "show": foreach (string s in Show()) Say(s); break;
			case "where": Say(Where(line.Trim().Substring(5).Trim())); break;
			case "quit": return false;
			default: Say("unknown command " + a[0]); break;
		}
		return !Engine.QuitRequested;
	}

	/// Pressed for one frame, released the next.
	public static void Click(float x, float y)
	{
		Mouse(true, x, y);
		Frames(1);
		Mouse(false, x, y);
		Frames(1);
	}

	static GameObject Named(string name)
	{
		return Engine.Objects.Where(o => o.name == name).OrderByDescending(o => o.activeInHierarchy).FirstOrDefault();
	}

	/// A click where the main camera sees the object: its collider's centre, or its position.
	public static void Tap(string name)
	{
		GameObject go = Named(name);
		if (go == null || Camera.main == null) { Say("no " + name + " in view"); return; }
		Collider c = go.GetComponent<Collider>() ?? go.GetComponentsInChildren(typeof(Collider)).OfType<Collider>().FirstOrDefault();
		Vector3 s = Camera.main.WorldToScreenPoint(c != null ? c.bounds.center : go.transform.position);
		if (s.z <= 0) { Say("no " + name + " in view"); return; }
		Click(s.x, Screen.height - s.y);
	}

	/// The last frame's screen: the GUI's items, then each shown GUITexture and GUIText.
	public static List<string> Show()
	{
		List<string> lines = GUI.Drawn.Select(d => d.Replace("\n", "\\n")).ToList();
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			GUITexture t = go.GetComponent<GUITexture>();
			if (t != null && t.enabled)
			{
				Rect r = t.ScreenRect;
				lines.Add(string.Format(CultureInfo.InvariantCulture, "texture {0},{1},{2},{3} {4}", (int)r.x, (int)(Screen.height - r.yMax), (int)r.width, (int)r.height, t.texture == null ? go.name : t.texture.name));
			}
			GUIText g = go.GetComponent<GUIText>();
			if (g != null && g.enabled && !string.IsNullOrEmpty(g.text))
			{
				Vector3 p = go.transform.position;
				lines.Add(string.Format(CultureInfo.InvariantCulture, "text {0},{1} {2}", (int)(p.x * Screen.width), (int)((1 - p.y) * Screen.height), g.text));
			}
		}
		return lines;
	}

	/// "PATH X,Y,Z active|inactive visible|hidden", or "no NAME".
	public static string Where(string name)
	{
		GameObject go = Named(name);
		if (go == null) return "no " + name;
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		Vector3 p = go.transform.position;
		Renderer own = go.GetComponent<Renderer>();
		bool visible = go.activeInHierarchy && (own != null ? own.enabled : go.GetComponentsInChildren(typeof(Renderer)).Any(r => ((Renderer)r).enabled));
		return string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##},{2:0.##},{3:0.##} {4} {5}", path, p.x, p.y, p.z, go.activeInHierarchy ? "active" : "inactive", visible ? "visible" : "hidden");
	}

	/// The end of input: prefs are written as on the engine's quit.
	public static void Quit() { PlayerPrefs.Save(); }
}
