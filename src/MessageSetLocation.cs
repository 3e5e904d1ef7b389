/*
 * Sends the location, boxed into an object field, to the _SetLocation method of "setLocation"
 * listeners.
 */
using System;

[Serializable()]
public class MessageSetLocation : Message
{
	public object location;
	public MessageSetLocation(int location) : base("setLocation", false)
	{
		this.location = location;
		Send();
	}
}
