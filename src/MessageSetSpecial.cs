/*
 * Sends special to the _SetSpecial method of "setSpecial" listeners; Bomb sends a hit skeet's
 * specialFlag here.
 */
using System;

[Serializable()]
public class MessageSetSpecial : Message
{
	public int special;
	public MessageSetSpecial(int special) : base("setSpecial", false)
	{
		this.special = special;
		Send();
	}
}
