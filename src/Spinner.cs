/*
 * Spins the object around world up through its own position at 40 × spinRate degrees per second
 * (400 by default), with the sign reversed.
 */
using System;
using UnityEngine;

[Serializable]
public class Spinner  : MonoBehaviour {
    private	 float spinVal= 40f;

    public	 float spinRate= 10f;

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
		transform.RotateAround (transform.position, Vector3.up, spinVal * Time.deltaTime * -spinRate);
    }

    public virtual void Main ()
    {
    }
}
