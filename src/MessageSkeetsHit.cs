/*
 * Sends the skeetsHit count to the _SkeetsHit method of "skeetsHit" listeners.
 */
using System;

[Serializable()]
public class MessageSkeetsHit : Message
{
	public int skeetsHit;
	public MessageSkeetsHit(int skeetsHit) : base("skeetsHit", false)
	{
		this.skeetsHit = skeetsHit;
		Send();
	}
}
