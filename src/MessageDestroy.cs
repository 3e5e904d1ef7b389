/*
 * A fieldless notice sent on construction, which calls _Destroy on "destroy" listeners.
 */
using System;

[Serializable()]
public class MessageDestroy : Message
{
	public MessageDestroy() : base("destroy")
	{
	}
}
