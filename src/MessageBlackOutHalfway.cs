/*
 * A fieldless notice sent on construction, which calls _BlackOutHalfway on "blackOutHalfway"
 * listeners.
 */
using System;

[Serializable()]
public class MessageBlackOutHalfway : Message
{
	public MessageBlackOutHalfway() : base("blackOutHalfway")
	{
	}
}
