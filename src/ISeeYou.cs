/*
 * On each lookAtMe message, turns this object part of the way toward the message target's
 * position.
 */
using UnityEngine;

[System.Serializable]
public class ISeeYou : MonoBehaviour {

	public float speed = 5;

	// Use this for initialization
	public void Start () {
		Messenger.instance.Listen("lookAtMe", this);
	}

	public void _LookAtMe (MessageLookAtMe msg)
	{
		// The step is Time.deltaTime * speed: with speed 5 at 60 fps, about 8% per call.
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (msg.target.position), Time.deltaTime * speed);
				
	}

}
