/*
 * A fieldless notice sent on construction, which calls _BlackOutScene on "blackOutScene"
 * listeners.
 */
using System;

[Serializable()]
public class MessageBlackOutScene : Message
{
	public MessageBlackOutScene() : base("blackOutScene")
	{
	}
}
