// Stand-in for the game engine's player loop (UnityEngine): the life cycle (Awake, Start, Update,
// coroutines, physics, OnGUI, destroys), levels by index, time, the application, logging and
// PlayerPrefs. The host registers level builders and runs frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		internal static int pendingLevel = -1;
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static int loadedLevel = -1;
		public static int frameCount;
		public static bool quit;
		public static List<string> log = new List<string>();
		public static bool echo = true;

		/// <summary>Forgets every object and the engine's state, as a new run of the player would.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) DestroyNow(g);
			objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); log.Clear();
			pendingLevel = -1; loadedLevel = -1; frameCount = 0; quit = false;
			Time.Reset(); Input.Reset(); GUI.Reset(); Physics.Reset();
		}

		internal static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToList().Where(g => !g.destroyed && g.inScene).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
		internal static IEnumerable<T> Live<T>() where T : Component =>
			objects.ToList().Where(g => !g.destroyed && g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().Where(c => !c.destroyed).ToList());

		/// <summary>The active objects of the scene, for the host to look up and print.</summary>
		public static IEnumerable<GameObject> Scene() =>
			objects.ToList().Where(g => !g.destroyed && g.inScene && g.activeInHierarchy);

		/// <summary>Takes a built object and its children out of the scene, to be instantiated later.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in go.Tree(true)) g.inScene = false;
			return go;
		}

		public static void LoadLevel(int n)
		{
			foreach (GameObject g in objects.ToList())
				if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
			pendingLevel = -1;
			building = true;
			try { levels[n](); }
			finally { building = false; }
			loadedLevel = n;
			foreach (GameObject g in objects.ToList()) if (g.inScene && !g.destroyed && g.activeInHierarchy) Wake(g);
			FlushDestroy();
		}

		internal static void Wake(GameObject root)
		{
			foreach (GameObject g in root.Tree(false).ToList())
				foreach (var c in g.components.ToList()) Awake(c);
		}
		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
			{
				b.awoken = true;
				Invoke(b, "Awake");
			}
		}

		public static void Frame()
		{
			Time.Advance();
			while (true)
			{
				var fresh = Behaviours().Where(b => b.awoken && !b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy).ToList();
				if (!fresh.Any(b => b.enabled && b.gameObject.activeInHierarchy)) break;
				foreach (var b in fresh)
					if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Invoke(b, "Start"); }
			}
			foreach (var b in Behaviours().Where(b => b.started).ToList())
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Invoke(b, "Update");
			foreach (var co in coroutines.ToList())
			{
				if (co.done) continue;
				if (co.owner.destroyed || co.owner.gameObject.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (Ready(co)) Step(co);
			}
			// Physics steps here, after Update and the coroutines, whereas Unity runs its
			// fixed-step physics before Update in each frame.
			Physics.Step(Time.deltaTime);
			GUI.Reset();
			foreach (var b in Behaviours().Where(b => b.started).ToList())
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Invoke(b, "OnGUI");
			FlushDestroy();
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
			Input.EndFrame();
			frameCount++;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case null: return frameCount > co.frame;
				case WaitForSeconds w: return Time.time >= w.until;
				case WWW w: return w.isDone;
				case Coroutine c: return c.done;
				default: return true;
			}
		}
		internal static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.stack.Clear(); break; }
				if (!moved) { co.stack.Pop(); continue; }
				if (e.Current is IEnumerator sub) { co.stack.Push(sub); continue; }
				co.wait = e.Current;
				co.frame = frameCount;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				foreach (GameObject g in go.Tree(true).ToList())
				{
					g.destroyed = true;
					foreach (var c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}
		internal static void FlushDestroy()
		{
			while (pendingDestroy.Count > 0)
			{
				var list = pendingDestroy.ToList();
				pendingDestroy.Clear();
				foreach (var o in list) if (!o.destroyed) DestroyNow(o);
			}
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, object arg)
		{
			string key = t.FullName + ":" + name + ":" + (arg == null ? "" : arg.GetType().FullName);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo best = null;
			for (Type k = t; k != null && best == null; k = k.BaseType)
				foreach (var m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					var ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { best = m; break; }
					if (ps.Length == 0 && best == null) best = m;
				}
			return methods[key] = best;
		}
		internal static void Invoke(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, null);
			if (m != null && m.GetParameters().Length == 0) Call(b, m, new object[0]);
		}
		internal static void Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
		}

		/// <summary>Copies a GameObject tree with its components field by field, references into the tree remapped.</summary>
		internal static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			root.transform.position = src.transform.position;
			root.transform.rotation = src.transform.rotation;
			return root;
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			bool wasBuilding = building;
			building = true;
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = go;
			foreach (var c in src.components.Where(c => !c.destroyed))
				map[c] = c is Transform && !(c is RectTransform) ? go.transform : go.AddComponent(c.GetType());
			building = wasBuilding;
			go.transform.SetParent(parent, false);
			foreach (Transform ch in src.transform.children.ToList())
				if (!ch.destroyed) CopyTree(ch.gameObject, go.transform, map);
			return go;
		}
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out object mapped)) v = mapped;
					else if (v is Array a && !(v is string))
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out object m)) copy.SetValue(m, i);
						v = copy;
					}
					// A field holding a plain class instance or a List is shared by the original
					// and the copy, and only arrays are cloned, whereas Unity's Instantiate gives
					// the copy its own duplicate of such serialized values.
					f.SetValue(to, v);
				}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public const float frame = 1f / 30f;
		internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1f; }
		/// <summary>
		/// Every frame takes exactly Time.frame (1/30 s) times timeScale of game time, whereas
		/// Unity's deltaTime follows the real time each frame took.
		/// </summary>
		internal static void Advance() { deltaTime = frame * timeScale; time += deltaTime; }
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// Only logs the call and raises Engine.quit for the host, whereas Unity closes the
		/// application.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
		/// <summary>
		/// Only logs the address, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Engine.log.Add(line);
			if (Engine.echo) Console.WriteLine(line);
		}
		public static void LogError(object message) => Log("Error: " + message);
		public static void LogException(Exception ex) => Log("Exception: " + ex);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;
		/// <summary>Loads the file the host named; every line is key, type (int or string) and value, tab-separated.</summary>
		public static void Load(string file)
		{
			path = file;
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}
		public static void Save()
		{
			// With no file given to Load, Save keeps nothing, whereas Unity always writes the
			// prefs to its own storage.
			if (path == null) return;
			File.WriteAllLines(path, values.OrderBy(v => v.Key, StringComparer.Ordinal).Select(v =>
				v.Key + "\t" + (v.Value is int ? "int" : "string") + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}
		public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(v => v.Key, StringComparer.Ordinal);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 screen unless the host changes it, whereas Unity reports the real
		/// display or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// False unless the host sets it, whereas Unity reports whether the device has a gyroscope.
		/// </summary>
		public static bool supportsGyroscope;
	}
}
