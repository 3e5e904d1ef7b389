/*
 * A fieldless notice sent on construction, which calls _MenuButtonPressed on "menuButtonPressed"
 * listeners.
 */
using System;

[Serializable()]
public class MessageMenuButtonPressed : Message
{
	public MessageMenuButtonPressed() : base("menuButtonPressed")
	{
	}
}
