/*
 * A fieldless notice sent on construction over the "pull" channel, which calls the listeners'
 * _LaunchedSkeet method.
 */
using System;

[Serializable()]
public class MessageLaunchedSkeet : Message
{
	public MessageLaunchedSkeet() : base("pull")
	{
	}
}
