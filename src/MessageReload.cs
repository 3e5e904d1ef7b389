/*
 * A fieldless notice sent on construction, which calls _Reload on "reload" listeners.
 */
using System;

[Serializable()]
public class MessageReload : Message
{
	public MessageReload() : base("reload")
	{
	}
}
