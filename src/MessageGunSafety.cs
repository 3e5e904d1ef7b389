/*
 * A component with empty Start, Update and Main methods; it neither sends nor handles any message.
 */
using System;
using UnityEngine;

[Serializable()]
public class MessageGunSafety : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
