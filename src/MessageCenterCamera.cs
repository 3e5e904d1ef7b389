/*
 * A fieldless notice sent on construction, which calls _CenterCamera on "centerCamera" listeners.
 */
using System;

[Serializable()]
public class MessageCenterCamera : Message
{
	public MessageCenterCamera() : base("centerCamera")
	{
	}
}
