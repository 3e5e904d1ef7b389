// Stand-in for the game engine's input (UnityEngine): keys, virtual buttons, axes, mouse, touches
// and the gyroscope, all fed by the host before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Z, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		static HashSet<string> down = new HashSet<string>();
		static Dictionary<string, float> held = new Dictionary<string, float>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool mouseDown;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static Gyroscope gyro = new Gyroscope();

		internal static void Reset()
		{
			down.Clear(); held.Clear(); axes.Clear(); mouseDown = false;
			mousePosition = Vector3.zero; touches = new Touch[0]; gyro = new Gyroscope();
		}
		/// <summary>Host: the key or button goes down this frame and stays held for the given seconds.</summary>
		public static void Press(string name, float seconds)
		{
			down.Add(name);
			held[name] = seconds;
		}
		/// <summary>Host: an axis takes a value for this frame; its button counts as pressed.</summary>
		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
			down.Add(name);
		}
		/// <summary>Host: the left mouse button is clicked at a screen point this frame.</summary>
		public static void Click(Vector3 position)
		{
			mousePosition = position;
			mouseDown = true;
		}
		internal static void EndFrame()
		{
			down.Clear(); axes.Clear(); mouseDown = false; touches = new Touch[0];
			foreach (string k in new List<string>(held.Keys))
			{
				held[k] -= Time.frame;
				if (held[k] <= 1e-4f) held.Remove(k);
			}
		}

		public static bool GetKey(KeyCode key) => held.ContainsKey(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}
}
