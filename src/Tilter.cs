using System;
using UnityEngine;

[Serializable]
public class Tilter  : MonoBehaviour {
    public	 float tiltSpeed= 1f;

    public	 Vector3 rotA= new Vector3(0, 0, -10);

    public	 Vector3 rotB= new Vector3(0, 0, 10);

    private	 Quaternion rotationA;

    private	 Quaternion rotationB;

    public virtual void Start ()
    {
        // Set up "rotationA" and "rotationB" so they represent appropriate rotations.
        this.rotationA.eulerAngles = this.rotA;
        this.rotationB.eulerAngles = this.rotB;
        
        // Adjust the rotations by the GameObject's initial local rotation.
        this.rotationA = this.transform.localRotation * this.rotationA;
        this.rotationB = this.transform.localRotation * this.rotationB;
    }

    public virtual void Update ()
    {
        // Slerp between "rotationA" and "rotationB" and set the local rotation to that orientation.
        var thr = 0.5f * ( 1.0f + Mathf.Sin(this.tiltSpeed * Time.time) );
        this.transform.localRotation = Quaternion.Slerp(this.rotationA, this.rotationB, thr );
    }

    public virtual void Main ()
    {
    }
}
