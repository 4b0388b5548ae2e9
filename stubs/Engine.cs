// Stand-in for the Unity player loop: the scene, the frame's message order, coroutines, cloning, destroying and level loads.
// The player and the tests drive it; nothing here is the game's own logic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Component> pending = new List<Component>();
		static int deferring;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int frame;
		internal static object pendingLevel;

		/// The level table in build order: name and the builder that makes its objects.
		public static List<KeyValuePair<string, Action>> Levels = new List<KeyValuePair<string, Action>>();
		/// Every line logged, in order.
		public static List<string> Log = new List<string>();
		/// Called with each line as it is logged.
		public static Action<string> Output;
		public static bool QuitRequested;

		/// A clean engine: no objects, time 0, default screen, prefs read from the given file.
		public static void Reset(string prefsFile)
		{
			objects.Clear(); kept.Clear(); destroys.Clear(); coroutines.Clear(); pending.Clear();
			deferring = 0; frame = 0; pendingLevel = null; QuitRequested = false;
			Log.Clear(); Levels.Clear(); Output = null;
			Time.Reset(); Input.Reset(); GUI.Reset(); Application.Reset(); Physics.Reset();
			Screen.width = 1024; Screen.height = 768;
			QualitySettings.level = 5;
			AudioListener.volume = 1;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
			PlayerPrefs.Open(prefsFile);
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			if (Output != null) Output(line);
		}

		/// Live objects of the scene, in creation order.
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.InScene).ToArray(); } }

		/// Keeps an object out of the scene until it is instantiated; returns it.
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			return go;
		}

		/// Runs a builder with Awake held back until its objects and fields are all set, as a level load does.
		public static void Build(Action build)
		{
			deferring++;
			try { build(); }
			finally
			{
				deferring--;
				if (deferring == 0) WakePending();
			}
		}

		static void WakePending()
		{
			List<Component> now = new List<Component>(pending);
			pending.Clear();
			foreach (Component c in now) Wake(c as MonoBehaviour);
		}

		internal static void Added(Component c)
		{
			if (deferring > 0) pending.Add(c);
			else Wake(c as MonoBehaviour);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b == null || b.awoken || b.destroyed || !b.gameObject.Live) return;
			b.awoken = true;
			Call(b, "Awake", null, false);
			if (b.enabled && !b.destroyed) Call(b, "OnEnable", null, false);
		}

		internal static List<GameObject> LiveIn(GameObject go)
		{
			return go.transform.Subtree().Select(t => t.gameObject).Where(o => o.Live).ToList();
		}

		internal static void ActivationChanged(GameObject go, List<GameObject> was)
		{
			foreach (Transform t in go.transform.Subtree())
			{
				GameObject o = t.gameObject;
				bool before = was.Contains(o), now = o.Live;
				if (before == now) continue;
				foreach (Component c in o.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					if (now && !b.awoken) Wake(b);
					else if (b.awoken && b.enabled) Call(b, now ? "OnEnable" : "OnDisable", null, false);
				}
			}
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			throw new ArgumentException("no component type " + name);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}

		/// Calls a message on a behaviour; a method returning IEnumerator runs as a coroutine. False when it has no such method.
		internal static bool Call(MonoBehaviour b, string name, object arg, bool run)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				object r = m.Invoke(b, args);
				IEnumerator routine = r as IEnumerator;
				if (routine != null) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " in " + b.GetType().Name + "." + name + SourceFile(inner));
			}
			return true;
		}

		static string SourceFile(Exception e)
		{
			string line = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(":line ")) ?? "";
			int i = line.LastIndexOf(" in ");
			return i < 0 ? "" : " (" + System.IO.Path.GetFileName(line.Substring(i + 4).Trim()) + ")";
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + co.owner.GetType().Name + SourceFile(e));
					break;
				}
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.waiting = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) co.waiting = y;
				else co.waiting = -frame - 1;
				return;
			}
			co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (co.waiting is Coroutine) return ((Coroutine)co.waiting).done;
			if (co.waiting is int) return frame > -(int)co.waiting - 1;
			return Time.time >= (float)co.waiting - 1e-4f;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				// A coroutine is dropped here only when its behaviour or object is destroyed, and
				// it keeps advancing while its object is inactive; Unity stops every coroutine on
				// an object when that object is deactivated.
				if (co.owner.destroyed || co.owner.gameObject.destroyed) { co.done = true; continue; }
				if (Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			return objects.ToArray().Where(o => o.Live).SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Running().ToArray())
				if (!b.destroyed && b.enabled && b.awoken && b.gameObject.Live) Call(b, message, null, false);
		}

		/// One frame with the input already set: physics and triggers, Start, Update, coroutines, LateUpdate, OnGUI, destroys, a level load.
		public static void Frame()
		{
			frame++;
			Time.Advance();
			Physics.Step();
			// Start runs after the physics step here, so a trigger message can reach a behaviour
			// before its Start. Unity's loop calls Start ahead of that frame's physics.
			foreach (MonoBehaviour b in Running().ToArray())
				if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.Live)
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			Send("Update");
			RunCoroutines();
			Send("LateUpdate");
			Animation.Step();
			GUI.Frame(Running().Where(b => !b.destroyed && b.enabled && b.awoken && b.gameObject.Live));
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time + 1e-4f)
				{
					destroys.Remove(d);
					Remove(d.Key);
				}
			Input.EndFrame();
			if (pendingLevel != null) LoadNow(pendingLevel);
		}

		/// <summary>
		/// Removing sends no OnDisable or OnDestroy. Unity calls both on each script it destroys,
		/// so cleanup written in those methods never runs in this stub.
		/// </summary>
		internal static void Remove(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c is Transform) { Remove(c.gameObject); return; }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			go.transform.parent = null;
			foreach (Transform t in go.transform.Subtree().ToArray())
			{
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				objects.Remove(t.gameObject);
			}
			kept.Remove(go);
		}

		/// Loads a level by index or name now: all but the kept roots go, the builder runs, OnLevelWasLoaded goes out.
		public static void LoadNow(object level)
		{
			pendingLevel = null;
			int index = level is int ? (int)level : Levels.FindIndex(l => l.Key == (string)level);
			if (index < 0 || index >= Levels.Count) { Debug.LogError("Level '" + level + "' couldn't be loaded"); return; }
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isPrefab && go.transform.parent == null && !kept.Contains(go)) Remove(go);
			Build(Levels[index].Value);
			Application.loadedLevel = index;
			Application.loadedLevelName = Levels[index].Key;
			Write("level " + index + " " + Levels[index].Key);
			foreach (MonoBehaviour b in Running().ToArray())
				if (!b.destroyed && b.gameObject.Live) Call(b, "OnLevelWasLoaded", index, false);
		}

		internal static Object Clone(Object original, Action<GameObject> place)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			deferring++;
			try
			{
				copy = CopyTree(src.transform, map);
				foreach (KeyValuePair<Object, Object> p in map.ToArray())
					if (p.Key is Component && !(p.Key is Transform)) CopyFields((Component)p.Key, (Component)p.Value, map);
				copy.name = src.name + "(Clone)";
				if (place != null) place(copy);
			}
			finally { deferring--; }
			if (deferring == 0) WakePending();
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(Transform src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.gameObject.layer; go.activeSelf = src.gameObject.activeSelf;
			map[src.gameObject] = go;
			map[src] = go.transform;
			go.transform.localPosition = src.localPosition;
			go.transform.localRotation = src.localRotation;
			go.transform.localScale = src.localScale;
			foreach (Component c in src.gameObject.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.children)
			{
				GameObject cc = CopyTree(child, map);
				cc.transform.parentRaw = go.transform;
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsNotSerialized) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (from is Behaviour) ((Behaviour)to).enabledRaw = ((Behaviour)from).enabled;
			to.Cloned();
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			System.Array a = v as System.Array;
			// Values that are neither an engine object nor an array are shared as they are, so a
			// List or plain class in a field becomes the same instance in the original and the
			// clone. Unity's Instantiate serializes such fields and gives the clone its own copy.
			if (a == null) return v;
			System.Array c = (System.Array)a.Clone();
			for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
			return c;
		}
	}
}
