// Stand-in for the game engine's object model (UnityEngine): objects, GameObjects, components,
// behaviours, SendMessage by reflection, Instantiate and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objName = "";
		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object o) { if (o) Engine.pendingDestroy.Add(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType(Type t) =>
			Engine.Behaviours().FirstOrDefault(c => t.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = Engine.Copy(src, map);
			Engine.Wake(copy);
			return (T)map[original];
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = Engine.Copy(src, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return (T)map[original];
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, inScene = true, keep;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && !Engine.building) Engine.Wake(this);
		}
		public bool CompareTag(string t) => tag == t;

		internal void Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			if (c is Transform tr)
			{
				Transform old = transform;
				components.Remove(old);
				tr.CopyPose(old);
				transform = tr;
			}
			Attach(c);
			if (!Engine.building && inScene && activeInHierarchy) Engine.Awake(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => !(c as Object).destroyed);
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform ch in transform.children.ToList())
				foreach (GameObject g in ch.gameObject.Tree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Tree(includeInactive).SelectMany(g => g.components.OfType<T>().Where(c => !(c as Object).destroyed)).ToArray();
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) =>
			Tree(includeInactive).SelectMany(g => g.components.Where(c => t.IsInstanceOfType(c) && !c.destroyed)).ToArray();

		public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
		public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
			{
				if (b.destroyed) continue;
				MethodInfo m = Engine.FindMethod(b.GetType(), method, value);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
				Engine.Call(b, m, args);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// Only an exact whole name matches here, while Unity also reads a name containing '/' as a
		/// path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) =>
			Engine.objects.FirstOrDefault(g => !g.destroyed && g.inScene && g.activeInHierarchy && g.name == name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) =>
			Engine.objects.FirstOrDefault(g => !g.destroyed && g.inScene && g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type t) => gameObject.GetComponentsInChildren(t);
		public bool CompareTag(string t) => gameObject.tag == t;
		public void SendMessage(string method) => gameObject.SendMessage(method);
		public void SendMessage(string method, SendMessageOptions options) => gameObject.SendMessage(method, options);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
		public void SendMessage(string method, object value, SendMessageOptions options) => gameObject.SendMessage(method, value, options);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object wait;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) => Debug.Log(message);
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			Engine.Step(co);
			return co;
		}
		public void StopCoroutine(Coroutine routine)
		{
			routine.done = true;
			Engine.coroutines.Remove(routine);
		}
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The deadline is fixed from Time.time when the object is built, so a cached instance
		/// yielded again later is already past due; Unity starts the wait when the instruction is
		/// yielded.
		/// </summary>
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}
}
