/*
 * A fieldless notice sent on construction, which calls _PullButtonPressed on "pullButtonPressed"
 * listeners.
 */
using System;

[Serializable()]
public class MessagePullButtonPressed : Message
{
	public MessagePullButtonPressed() : base("pullButtonPressed")
	{
	}
}
