using UnityEngine;

[System.Serializable]
public class LookAtMe : MonoBehaviour {

    public int delay;
	Transform target;

	public void Update ()
    {
        // Truncating to int drops the fraction of a second, so the value only reaches zero if it
        // started at zero or below.
        delay = (int)(delay - Time.deltaTime);		
		if (delay <= 0) {			
			target = transform;			

			// Once the delay is used up, announces this transform as the look-at target every
			// frame.
			new MessageLookAtMe (target);
		}
	}
	
}
