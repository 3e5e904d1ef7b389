/*
 * When this object hits anything tagged fragment or Target, spawns the splash prefab at the first
 * contact point, using the prefab's own rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class Splasher  : MonoBehaviour {
    public	 Transform splash= null;

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }

    public virtual void OnCollisionEnter (Collision other)
    {
        if (other.gameObject.CompareTag("fragment") || other.gameObject.CompareTag("Target")) { 
			var contact = other.contacts[0];

			Instantiate(splash, contact.point, splash.rotation);
        } 
    }

    public virtual void Main ()
    {
    }
}
