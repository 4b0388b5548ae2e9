// Stand-in for the rest of the Unity engine the scripts call: time, application, prefs, log, and components that only hold state (nothing is drawn or heard).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SystemLanguage { Catalan, English, French, German, Italian, Portuguese, Spanish, Unknown }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		/// The clock kept in double, as the engine keeps it, so whole seconds stay whole.
		static double clock;
		internal static void Reset() { time = deltaTime = 0; clock = 0; timeScale = 1; }
		/// A fixed 30 frames a second, scaled by timeScale.
		internal static void Advance()
		{
			// Every frame lasts a fixed thirtieth of a second times timeScale, whereas Unity's
			// deltaTime follows the real frame time.
			deltaTime = timeScale / 30f;
			clock += timeScale / 30.0;
			time = (float)clock;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings are printed exactly as plain logs, with no marker to tell them apart as Unity's
		/// console does.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Engine.Write("error: " + message); }
		/// <summary>
		/// Both DrawRay overloads do nothing here, where Unity draws the line in the scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel;
		internal static void Reset() { loadedLevelName = ""; loadedLevel = 0; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// Only a line is written, and no browser opens as it would in Unity.
		/// </summary>
		public static void OpenURL(string url) { Engine.Write("open URL " + url); }
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.Write("quit");
			Engine.QuitRequested = true;
		}
		/// From the LANG environment variable's language code.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant();
				string code = lang.Length >= 2 ? lang.Substring(0, 2) : lang;
				switch (code)
				{
					case "ca": return SystemLanguage.Catalan;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "es": return SystemLanguage.Spanish;
					// Any other code, an empty LANG included, gives English, and Unknown is never
					// returned, while Unity reports the system's own language.
					default: return SystemLanguage.English;
				}
			}
		}
	}

	/// Ints and strings in memory, written to a plain text file (one "i|s key value" line each) by Save.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split(new[] { '\t' }, 3);
				if (p.Length < 3) continue;
				string v = p[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
				if (p[0] == "i") values[p[1]] = int.Parse(v); else values[p[1]] = v;
			}
		}

		public static void Save()
		{
			// Before Open, or after Open with null, nothing is written, while Unity always keeps
			// its prefs on disk.
			if (file == null) return;
			File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + kv.Key + "\t" + kv.Value.ToString().Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class QualitySettings
	{
		internal static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public Vector2 GetTextureScale(string property) { Vector2 v; return scales.TryGetValue(property, out v) ? v : new Vector2(1, 1); }
		internal Material Copy()
		{
			Material m = new Material { name = name };
			m.offsets = new Dictionary<string, Vector2>(offsets);
			m.scales = new Dictionary<string, Vector2>(scales);
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat = new Material();
		public Material material { get { return mat; } set { mat = value; } }
		internal override void Cloned() { mat = mat == null ? null : mat.Copy(); }
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop, since nothing ends the clip after its length as Unity
		/// does for a clip that does not loop.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Both PlayOneShot overloads do nothing, where Unity plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public int cullingMask = -1;
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		/// The enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.Live && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		/// A ray from the camera through a screen point (pixels, y from the bottom).
		public Ray ScreenPointToRay(Vector3 p)
		{
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (2 * p.x / Screen.width - 1) * t * aspect, y = (2 * p.y / Screen.height - 1) * t;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
		/// Screen pixels (y from the bottom) and depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			// A point at or behind the camera gives -1, -1 and its depth here, where Unity still
			// projects it.
			if (l.z <= 1e-6f) return new Vector3(-1, -1, l.z);
			return new Vector3((l.x / l.z / (t * aspect) + 1) / 2 * Screen.width, (l.y / l.z / t + 1) / 2 * Screen.height, l.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Projector : Behaviour
	{
		public Material material;
		public float fieldOfView = 60;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
	}

	public class AnimationState
	{
		public string name;
		public float time, speed = 1, length = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// Keys in time order, evaluated linearly between them and held past the ends.
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	/// Curves on the local y of transforms found by their path under the animated object; its length is its last key.
	public class AnimationClip : Object
	{
		internal readonly List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();
		public AnimationClip(string name) { this.name = name; }
		public float length { get { return curves.Count == 0 ? 1 : curves.Max(c => c.Value.keys[c.Value.keys.Length - 1].time); } }

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			// type and propertyName are dropped, so every curve drives local y in Sample, unlike
			// Unity, where they choose the animated property.
			curves.Add(new KeyValuePair<string, AnimationCurve>(relativePath, curve));
		}
	}

	/// A state per clip name, made on first use; a playing state's time advances (back, at a negative speed) and its clip's curves are sampled, and a Once clip stops at its end, keeping its last pose.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode, length = clip != null && clip.name == name ? clip.length : 1 };
				return s;
			}
		}

		string DefaultName { get { return clip != null ? clip.name : states.Keys.FirstOrDefault(); } }
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].enabled; }
		public bool Play() { return DefaultName != null && Play(DefaultName); }
		public bool Play(string name)
		{
			foreach (AnimationState s in states.Values) if (s.name != name) s.enabled = false;
			this[name].enabled = true;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// fadeLength is ignored and the state switches at once, where Unity blends over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }
		public void Rewind(string name) { this[name].time = 0; }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { this[name].enabled = false; this[name].time = 0; }

		internal override void Cloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in states.Values) copy[s.name] = s.Copy();
			states = copy;
		}

		void Sample(string name, float time)
		{
			if (clip == null || clip.name != name) return;
			foreach (KeyValuePair<string, AnimationCurve> c in clip.curves)
			{
				Transform t = c.Key == "" ? transform : transform.Find(c.Key);
				if (t != null) t.localPosition.y = c.Value.Evaluate(time);
			}
		}

		internal static void Step()
		{
			foreach (GameObject go in Engine.objects.Where(o => o.Live).ToArray())
				foreach (Animation a in go.components.OfType<Animation>())
				{
					if (!a.enabled) continue;
					foreach (AnimationState s in a.states.Values.Where(s => s.enabled))
					{
						s.time += Time.deltaTime * s.speed;
						if (s.time >= s.length || (s.speed < 0 && s.time <= 0))
						{
							if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) s.time = (s.time % s.length + s.length) % s.length;
							else if (s.wrapMode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
							else { a.Sample(s.name, Mathf.Clamp(s.time, 0, s.length)); s.enabled = false; s.time = 0; continue; }
						}
						a.Sample(s.name, s.time);
					}
				}
		}
	}
}
