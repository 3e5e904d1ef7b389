/*
 * Calls Click when any touch hits this object's GUITexture, forwarding the configured message name
 * to the "Settings" object.
 */
using UnityEngine;

[System.Serializable]
public class LeaderHandler : MonoBehaviour {
	
	private GameObject target;
	
	public string msg;
	
	public void Start () {
		target = GameObject.Find("Settings");
	}
	
	public void Update () {
	
	Touch[] touches = Input.touches;
    for (int i = 0; i < touches.Length; i++) {	
		Touch touch1 = touches[i];
			// A touch held on the texture calls Click again on every frame.
			if (GetComponent<GUITexture>().HitTest(touch1.position)) {
				Click();
			}
	}
	
	}
	
	public void Click () {
		Debug.Log("Got Click, sending:" + msg);
		// No error is raised if nothing on Settings handles msg.
		target.SendMessage(msg, SendMessageOptions.DontRequireReceiver);
	}
	
}
