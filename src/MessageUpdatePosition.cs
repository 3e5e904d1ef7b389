/*
 * A fieldless notice sent on construction, which calls _UpdatePosition on "updatePosition"
 * listeners.
 */
using System;

[Serializable()]
public class MessageUpdatePosition : Message
{
	public MessageUpdatePosition() : base("updatePosition")
	{
	}
}
