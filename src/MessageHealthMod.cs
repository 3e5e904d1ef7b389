/*
 * Sends a health change, boxed as object, to the _HealthMod method of "healthMod" listeners.
 */
using System;

[Serializable()]
public class MessageHealthMod : Message
{
	public object mod;
	public MessageHealthMod(int mod) : base("healthMod", false)
	{
		this.mod = mod;
		Send();
	}
}
