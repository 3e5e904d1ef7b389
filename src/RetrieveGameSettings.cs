/*
 * Finds the first active GameSettings object in the scene at Start and keeps the reference.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class RetrieveGameSettings : MonoBehaviour {
	GameSettings settings;
	public virtual void Start() {
		settings = (GameSettings)FindObjectOfType(typeof(GameSettings));
	}

	public virtual void Main() {
	}
}
