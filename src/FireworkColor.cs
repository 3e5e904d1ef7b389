/*
 * Picks a random entry of colors on wake as the particle start color; an empty array leaves the
 * start color unchanged.
 */
using System;
using UnityEngine;

[Serializable()]
public class FireworkColor : MonoBehaviour
{
	public Color[] colors;
	public virtual void Awake()
	{
		int selCol = UnityEngine.Random.Range(0,colors.Length);
		ParticleSystem ps = GetComponent<ParticleSystem>();
		if (ps && colors.Length > 0)
		{
			ps.startColor = colors[selCol];
		}
	}

	public virtual void Update()
	{
	}
}
