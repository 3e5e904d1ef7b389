using System;
using UnityEngine;

[Serializable()]
public class Animate : MonoBehaviour
{
	public Vector3 targetPos;
	public float animationTime;
	private Vector3 incDir;

	public virtual void Start()
	{
		// Velocity per second: 10 units over 2 s gives 5 units/s. With zero time the step is
		// non-finite but never applied.
		incDir = (targetPos - transform.position) / animationTime;
	}

	public virtual void Update()
	{
		animationTime -= Time.deltaTime;
		// The frame that runs past the end moves only the time that was left.
		if (animationTime <= -Time.deltaTime) return;
		transform.position = transform.position + (incDir * (Time.deltaTime + Mathf.Min(animationTime, 0)));
	}

	public virtual void Main()
	{
	}
}
