/*
 * Sends missed to the _SkeetDown method of "skeetDown" listeners; Bomb sends 0 for each target it
 * hits.
 */
using System;

[Serializable()]
public class MessageSkeetDown : Message
{
	public int missed;
	public MessageSkeetDown(int missed) : base("skeetDown", false)
	{
		this.missed = missed;
		Send();
	}
}
