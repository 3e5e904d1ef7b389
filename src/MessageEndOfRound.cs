/*
 * A fieldless notice sent on construction, which calls _EndOfRound on "endOfRound" listeners.
 */
using System;

[Serializable()]
public class MessageEndOfRound : Message
{
	public MessageEndOfRound() : base("endOfRound")
	{
	}
}
