/*
 * Destroys the object after life seconds. If it carries a SkeetDown not yet marked down, it first
 * sends missed and down messages.
 */
using System;
using UnityEngine;

[Serializable]
public class Temporary  : MonoBehaviour {
    public	 float life= 1f;
    public virtual void Update ()
    {
        life -= Time.deltaTime;
		
		if(life <= 0){
			var skeet= GetComponent<SkeetDown>();

			if(skeet && !skeet.down){
				new MessageSkeetMissed(skeet.specialFlag);

				new MessageSkeetDown(1);

				gameObject.layer= 0;
			}

            Destroy(gameObject);
		}
    }

    public virtual void Main ()
    {
    }
}
