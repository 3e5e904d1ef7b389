/*
 * Keeps a count of skeet hits that starts at zero and grows through AddHit, and draws the running
 * total in a fixed text area on every GUI pass.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Player : MonoBehaviour {
	public GUIStyle customStyle;
	int hits;

	public virtual void OnGUI() {
		GUI.TextArea(new Rect(420, 20, 350, 150), "Skeet Hits: " + hits, customStyle);
	}

	public virtual void AddHit(int addVal) {
		hits += addVal;
	}

	public virtual void Start() {
		hits = 0;
	}

	public virtual void Update() {
	}

	public virtual void Main() {
	}
}
