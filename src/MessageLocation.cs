/*
 * Sends location to the _Location method of "location" listeners after setting it.
 */
using System;

[Serializable()]
public class MessageLocation : Message
{
	public int location;
	public MessageLocation(int location) : base("location", false)
	{
		this.location = location;
		Send();
	}
}
