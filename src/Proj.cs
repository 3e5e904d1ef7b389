/*
 * Draws an edge-of-screen marker for this object while it lies outside the camera view. Update
 * projects the position to screen space, clamps it to the screen size read at Start, and shrinks
 * the marker the further outside the point lies. OnGUI then turns the texture toward the side that
 * was crossed and draws it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Proj : MonoBehaviour {
	public Camera cam;
	public Texture tex;
	Vector3 screenPos;
	int boxSize = 32;
	int yScale = 1;
	float screenWidth;
	float screenHeight;
	Vector3 drawPos;
	float distX;
	float distY;
	float dist;
	float scale;
	Rect targetRect;
	Vector2 pivot;
	Matrix4x4 matrixBack;
	public virtual void Start() {
		// The screen size is read once here, and every later clamp uses these values.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}

	public virtual void Update() {
		if (cam) {
			screenPos = cam.WorldToScreenPoint(transform.position);
			drawPos = screenPos;
			drawPos.x = Mathf.Max((Mathf.Min(screenPos.x, screenWidth)), 0);
			drawPos.y = Mathf.Max((Mathf.Min(screenPos.y, screenHeight)), 0);
			distX = Mathf.Abs(screenPos.x - drawPos.x);
			distY = Mathf.Abs(screenPos.y - drawPos.y);
			dist = Mathf.Max(distX, distY);
			// Example: on a 1920x1080 screen, a point 960 pixels past the right edge gives
			// exp(-0.5), about 0.61, while an on-screen point gives dist 0 and scale 1.
			scale = Mathf.Exp(-dist / Mathf.Max(screenWidth, screenHeight));
			// Screen y grows upward but GUI y grows downward, hence the subtraction from
			// screenHeight. The box is 64 pixels wide, centred on the clamped point.
			targetRect = new Rect(drawPos.x - boxSize, yScale * (screenHeight - drawPos.y) - boxSize, 2 * boxSize, 2 * boxSize);
			pivot = targetRect.center;
		}
	}

	public virtual void OnGUI() {
		if (cam && scale > 0) {
			matrixBack = GUI.matrix;
			GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), pivot);
			// An on-screen point matches no branch, so nothing is drawn.
			if (screenPos.x > screenWidth) {
				GUI.DrawTexture(targetRect, tex);
			} else if (screenPos.x < 0) {
				GUIUtility.RotateAroundPivot(180, pivot);
				GUI.DrawTexture(targetRect, tex);
			} else if (screenPos.y < 0) {
				GUIUtility.RotateAroundPivot(90, pivot);
				GUI.DrawTexture(targetRect, tex);
			} else if (screenPos.y > screenHeight) {
				GUIUtility.RotateAroundPivot(270, pivot);
				GUI.DrawTexture(targetRect, tex);
			}
			// Restoring the saved matrix keeps the scale and rotation from reaching later GUI
			// drawing.
			GUI.matrix = matrixBack;
		}
	}

	public virtual void Main() {
	}
}
