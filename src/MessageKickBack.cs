/*
 * A fieldless notice sent on construction, which calls _KickBack on "kickback" listeners.
 */
using System;

[Serializable()]
public class MessageKickBack : Message
{
	public MessageKickBack() : base("kickback")
	{
	}
}
