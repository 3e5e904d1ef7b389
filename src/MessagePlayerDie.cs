/*
 * A fieldless notice sent on construction over the "player" channel, which calls the listeners'
 * _PlayerDie method.
 */
using System;

[Serializable()]
public class MessagePlayerDie : Message
{
	public MessagePlayerDie() : base("player")
	{
	}
}
