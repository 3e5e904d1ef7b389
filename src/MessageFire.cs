/*
 * A fieldless notice sent on construction, which calls _Fire on "fire" listeners.
 */
using System;

[Serializable()]
public class MessageFire : Message
{
	public MessageFire() : base("fire")
	{
	}
}
