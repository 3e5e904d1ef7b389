/*
 * Sends specialFlag to the _SkeetMissed method of "skeetMissed" listeners after setting it.
 */
using System;

[Serializable()]
public class MessageSkeetMissed : Message
{
	public int specialFlag;
	public MessageSkeetMissed(int specialFlag) : base("skeetMissed", false)
	{
		this.specialFlag = specialFlag;
		Send();
	}
}
