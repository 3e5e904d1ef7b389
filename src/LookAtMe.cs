/*
 * After the delay runs out, creates a MessageLookAtMe carrying this object's own transform.
 */
using UnityEngine;

[System.Serializable]
public class LookAtMe : MonoBehaviour {

    public float delay;
	Transform target;

	public void Update ()
    {
        // Counts down in seconds.
        delay = delay - Time.deltaTime;		
		// Once the delay has passed, this fires on every later frame.
		if (delay <= 0) {			
			target = transform;			

			new MessageLookAtMe (target);
		}
	}
	
}
