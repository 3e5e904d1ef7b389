/*
 * Exploding bomb. Once its sphere collider becomes a trigger, Update spawns an explosion, widens
 * the sphere by 0.03 each frame until it reaches 0.3, and then destroys the bomb. While it grows,
 * OnTriggerEnter scores and removes any targets it touches and sets off other bombs.
 */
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
		SphereCollider sphere = gameObject.GetComponent<SphereCollider>();
		if (sphere.isTrigger)
		{
			// exploded limits the explosion to one instance across the growing frames.
			if (!exploded)
			{
				Transform exploInstance = Instantiate(exploPrefab);
				exploInstance.transform.position = transform.position;
				exploded = true;
			}
			if (sphere.radius < 0.3f)
			{
				sphere.radius += 0.03f;
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Target"))
		{
			new MessageScorePoints(1);
			new MessageSkeetDown(0);
			SkeetDown skeet = other.gameObject.GetComponent<SkeetDown>();
			if (skeet.specialFlag > 0)
			{
				new MessageSetSpecial(skeet.specialFlag);
				new MessageSpecialSkeetHit(skeet.specialFlag);
			}
			Transform smoke = Instantiate(smokePrefab);
			smoke.transform.position = other.transform.position;
			Destroy(other.gameObject);
		}
		else
		{
			if (other.gameObject.CompareTag("Bomb"))
			{
				other.gameObject.GetComponent<SphereCollider>().isTrigger = true;
				other.gameObject.GetComponent<Renderer>().enabled = false;
				// Making the other bomb an invisible trigger starts its own explosion in its next
				// Update, which chains the blasts.
				new MessageSpecialSkeetHit(10);
			}
		}
	}
}
