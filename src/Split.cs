using System;
using UnityEngine;

[Serializable]
public class Split  : MonoBehaviour {

	public	 float splitTime= 1; // Number of seconds for clone to exist before splitting

	public	 int numSplits= 1; // How many objects to clone on split

    private	 float splitTimeCurrent;

	public virtual void Start ()
    {
        splitTimeCurrent = splitTime;
	}

    public virtual void Update ()
    {
        splitTimeCurrent -= Time.deltaTime;
        // Each clone carries this component and splits in turn, so the count grows by a factor of
        // (numSplits+1) every splitTime seconds.
        if (!(splitTimeCurrent > 0)) { // if spawned object has lived for time limit
            splitTimeCurrent = splitTime;
            for (var i = 0; i < numSplits; i += 1) { //create numSplits object(s)
                Instantiate(this.gameObject, gameObject.transform.position,
                    gameObject.transform.rotation);
            }
        }
    }

    public virtual void Main ()
    {
    }
}
