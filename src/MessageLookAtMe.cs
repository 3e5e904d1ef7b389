/*
 * Sends the target Transform to the _LookAtMe method of "lookAtMe" listeners after setting it.
 */
using System;
using UnityEngine;

[Serializable()]
public class MessageLookAtMe : Message
{
	public Transform target;
	public MessageLookAtMe(Transform target) : base("lookAtMe", false)
	{
		this.target = target;
		Send();
	}
}
