/*
 * A fieldless notice sent on construction, which calls _ReturnToStartPosition on
 * "returnToStartPosition" listeners.
 */
using System;

[Serializable()]
public class MessageReturnToStartPosition : Message
{
	public MessageReturnToStartPosition() : base("returnToStartPosition")
	{
	}
}
