using System;
using UnityEngine;

[Serializable()]
public class Bomb : MonoBehaviour
{
	public Transform smokePrefab;
	public Transform exploPrefab;
	private bool exploded;
	private object tempPosition;
	public virtual void Update()
	{
		SphereCollider sphere = ((SphereCollider)((Component)this).gameObject.GetComponent(typeof(SphereCollider)));
		// isTrigger doubles as the detonated flag, which another bomb's trigger sets.
		if (sphere.isTrigger)
		{
			// exploded limits the explosion to one instance.
			if (!exploded)
			{
				Transform exploInstance = ((Transform)(UnityEngine.Object.Instantiate(exploPrefab)));
				((Component)exploInstance).transform.position = ((Component)this).transform.position;
				exploded = true;
			};
			// Growth is per frame, not per second: a radius of 0.1 grows for seven frames and is
			// destroyed on the eighth.
			if (sphere.radius < 0.3f)
			{
				sphere.radius += 0.03f;
			}
			else
			{
				UnityEngine.Object.Destroy(((Component)this).gameObject);
			};
		};
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Targets must carry SkeetDown; each hit scores one point.
		if (((Component)other).gameObject.CompareTag("Target"))
		{
			new MessageScorePoints(1);
			new MessageSkeetDown(0);
			SkeetDown skeet = ((SkeetDown)(((Component)other).gameObject.GetComponent(typeof(SkeetDown))));
			if (skeet.specialFlag > 0)
			{
				new MessageSetSpecial(skeet.specialFlag);
				new MessageSpecialSkeetHit(skeet.specialFlag);
			};
			Transform smoke = ((Transform)(UnityEngine.Object.Instantiate(smokePrefab)));
			((Component)smoke).transform.position = ((Component)other).transform.position;
			UnityEngine.Object.Destroy(((Component)other).gameObject);
		}
		else
		{
			// Chains detonation: the other bomb's Update now grows it and explodes it.
			if (((Component)other).gameObject.CompareTag("Bomb"))
			{
				((Collider)((SphereCollider)(((Component)other).gameObject.GetComponent(typeof(SphereCollider))))).isTrigger = true;
				((Component)other).gameObject.GetComponent<Renderer>().enabled = false;
				new MessageSpecialSkeetHit(10);
			};
		};
	}
}
