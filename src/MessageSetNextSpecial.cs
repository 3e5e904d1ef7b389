/*
 * Sends special to the _SetNextSpecial method of "setNextSpecial" listeners after setting it.
 */
using System;

[Serializable()]
public class MessageSetNextSpecial : Message
{
	public int special;
	public MessageSetNextSpecial(int special) : base("setNextSpecial", false)
	{
		this.special = special;
		Send();
	}
}
