// Stand-in for the game engine's immediate-mode GUI (UnityEngine): buttons answer this frame's
// click, and everything drawn is recorded for the frame so the host can print the screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>What OnGUI drew in the last frame, one line an element.</summary>
		public static List<string> drawn = new List<string>();
		internal static void Reset() { drawn = new List<string>(); matrix = Matrix4x4.identity; }

		static string Name(Texture t) => t ? t.name : "none";
		/// <summary>
		/// A button fires on the frame the mouse goes down inside it, whereas Unity's GUI.Button
		/// returns true on the release.
		/// </summary>
		static bool Clicked(Rect r) =>
			Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		public static bool Button(Rect r, string text) { drawn.Add("button \"" + text + "\" " + r); return Clicked(r); }
		public static bool Button(Rect r, Texture image) { drawn.Add("button [" + Name(image) + "] " + r); return Clicked(r); }
		public static void Label(Rect r, string text) { drawn.Add("label \"" + text + "\" " + r); }
		/// <summary>
		/// Returns the text unchanged because no typing reaches it, whereas Unity returns the
		/// user's edits.
		/// </summary>
		public static string TextArea(Rect r, string text, GUIStyle style) { drawn.Add("text \"" + text + "\" " + r); return text; }
		public static void DrawTexture(Rect r, Texture image) => DrawTexture(r, image, ScaleMode.StretchToFill);
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode)
		{
			float angle = Mathf.Atan2(matrix[1, 0], matrix[0, 0]) * Mathf.Rad2Deg;
			float scale = Mathf.Sqrt(matrix[0, 0] * matrix[0, 0] + matrix[1, 0] * matrix[1, 0]);
			drawn.Add(string.Format("texture [{0}] {1} angle {2:F0} scale {3:F2}", Name(image), r, angle, scale));
		}
	}

	public static class GUIUtility
	{
		static void Around(Vector2 pivot, Matrix4x4 m) =>
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, Vector3.one) * m * Matrix4x4.TRS(-(Vector3)pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) =>
			Around(pivot, Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1)));
		public static void RotateAroundPivot(float angle, Vector2 pivot) =>
			Around(pivot, Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(angle, Vector3.forward), Vector3.one));
	}
}
