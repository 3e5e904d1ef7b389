/*
 * Sends position over the "position" channel to the listeners' _SetPosition method.
 */
using System;

[Serializable()]
public class MessageSetPosition : Message
{
	public int position;
	public MessageSetPosition(int position) : base("position", false)
	{
		this.position = position;
		Send();
	}
}
