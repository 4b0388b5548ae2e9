// Stand-in for the Unity engine's immediate-mode GUI, input and screen: controls take the frame's clicks and typing, and what they draw is recorded as the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum KeyCode { None = 0, Backspace = 8, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public class GUISkin : Object { }

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool mouse, mouseBefore;
		static Vector3 mousePos;
		static List<Touch> touches = new List<Touch>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string typed = "";

		internal static void Reset() { mouse = mouseBefore = false; mousePos = Vector3.zero; touches.Clear(); keys.Clear(); typed = ""; }

		/// Sets the mouse for the next frame; y counts from the bottom, as in Input.mousePosition.
		public static void SetMouse(bool down, float x, float y) { mouse = down; mousePos = new Vector3(x, y, 0); }
		/// Fingers at these points for the next frame (y from the bottom): new ones begin, known ones move.
		public static void SetTouches(Vector2[] points)
		{
			for (int i = 0; i < points.Length; i++)
			{
				if (i < touches.Count && touches[i].phase != TouchPhase.Ended)
					touches[i] = new Touch { fingerId = i, position = points[i], deltaPosition = points[i] - touches[i].position, phase = TouchPhase.Moved };
				else if (i < touches.Count) touches[i] = new Touch { fingerId = i, position = points[i], phase = TouchPhase.Began };
				else touches.Add(new Touch { fingerId = i, position = points[i], phase = TouchPhase.Began });
			}
		}
		/// Every finger ends in the next frame.
		public static void Lift()
		{
			for (int i = 0; i < touches.Count; i++)
				touches[i] = new Touch { fingerId = i, position = touches[i].position, phase = TouchPhase.Ended };
		}
		/// A key down in the next frame.
		public static void Key(KeyCode key) { keys.Add(key); }
		/// Characters for the focused text field in the next frame; '\b' deletes one.
		public static void Type(string text) { typed += text; }

		internal static void EndFrame()
		{
			mouseBefore = mouse;
			keys.Clear();
			typed = "";
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++)
			{
				Touch t = touches[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				touches[i] = t;
			}
		}

		public static Vector3 mousePosition { get { return mousePos; } }
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !mouseBefore; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && mouseBefore; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool enabled = true;
		public static int depth;
		/// What the last frame drew: "button|label|field|texture X,Y,W,H TEXT", in screen pixels with y from the top.
		public static List<string> Drawn = new List<string>();
		static List<string> drawing = new List<string>();
		static Stack<Rect> groups = new Stack<Rect>();
		static Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>();
		static Vector2? press;
		static bool released, pressed, used;
		static int fieldCount, focus = -1, fieldClicked = -1;

		internal static void Reset() { skin = null; enabled = true; depth = 0; Drawn = new List<string>(); drawing.Clear(); groups.Clear(); depths.Clear(); press = null; focus = -1; }

		static Vector2 Mouse { get { Vector3 m = Input.mousePosition; return new Vector2(m.x, Screen.height - m.y); } }

		/// Calls OnGUI on the running behaviours, the lowest depth (topmost) first, so it takes a click first.
		internal static void Frame(IEnumerable<MonoBehaviour> running)
		{
			pressed = Input.GetMouseButtonDown(0);
			released = Input.GetMouseButtonUp(0);
			if (pressed) press = Mouse;
			used = false;
			fieldCount = 0;
			drawing = new List<string>();
			foreach (MonoBehaviour b in running.ToArray().OrderBy(x => depths.ContainsKey(x) ? depths[x] : 0))
			{
				if (Engine.Method(b.GetType(), "OnGUI") == null) continue;
				enabled = true;
				depth = 0;
				groups.Clear();
				Engine.Call(b, "OnGUI", null, false);
				depths[b] = depth;
			}
			if (pressed && fieldClicked < 0) focus = -1;
			fieldClicked = -1;
			if (!Input.GetMouseButton(0) && !released) press = null;
			Drawn = drawing;
			enabled = true;
		}

		static Rect Place(Rect r)
		{
			foreach (Rect g in groups) { r.x += g.x; r.y += g.y; }
			return r;
		}

		static Rect Record(string kind, Rect r, string text)
		{
			Rect s = Place(r);
			drawing.Add(kind + " " + string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", (int)Math.Round(s.x), (int)Math.Round(s.y), (int)Math.Round(s.width), (int)Math.Round(s.height)) + " " + text);
			return s;
		}

		/// The part of a placed rect inside the open groups.
		static Rect Visible(Rect screenRect)
		{
			float ox = 0, oy = 0;
			foreach (Rect g in groups.Reverse())
			{
				Rect abs = new Rect(g.x + ox, g.y + oy, g.width, g.height);
				ox += g.x; oy += g.y;
				float x = Math.Max(screenRect.x, abs.x), y = Math.Max(screenRect.y, abs.y);
				screenRect = new Rect(x, y, Math.Max(0, Math.Min(screenRect.xMax, abs.xMax) - x), Math.Max(0, Math.Min(screenRect.yMax, abs.yMax) - y));
			}
			return screenRect;
		}

		public static void BeginGroup(Rect r) { groups.Push(r); }
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }
		public static void SetNextControlName(string name) { }

		static string Name(Texture t) { return t == null ? "" : t.name; }

		public static bool Button(Rect r, Texture image) { return Button(r, Name(image)); }
		public static bool Button(Rect r, string text)
		{
			Rect hit = Visible(Record("button", r, text));
			if (!enabled || used || !released || press == null) return false;
			if (!hit.Contains(press.Value) || !hit.Contains(Mouse)) return false;
			used = true;
			return true;
		}

		public static void Label(Rect r, string text) { Record("label", r, text); }
		public static void Label(Rect r, Texture image) { Record("label", r, Name(image)); }

		public static void DrawTexture(Rect r, Texture image) { Record("texture", r, Name(image)); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { Record("texture", r, Name(image)); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) { Record("texture", r, Name(image)); }

		/// Focus comes from a click on the field; typed characters go to the focused one, up to maxLength.
		public static string TextField(Rect r, string text, int maxLength)
		{
			text = text ?? "";
			int id = fieldCount++;
			Rect hit = Visible(Place(r));
			if (enabled && pressed && !used && hit.Contains(press.Value)) { focus = id; fieldClicked = id; used = true; }
			if (id == focus && enabled)
				foreach (char c in Input.typed)
				{
					if (c == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
					else if (text.Length < maxLength) text += c;
				}
			Record("field", r, text);
			return text;
		}
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		/// The screen point (y from the bottom) is within the texture's pixelInset, placed at its viewport position.
		public bool HitTest(Vector3 screenPosition)
		{
			return ScreenRect.Contains(screenPosition);
		}
		public Rect ScreenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
	}
}
