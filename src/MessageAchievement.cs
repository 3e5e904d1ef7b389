/*
 * Sends an achievement name and completion value, both boxed as object, to "achievement"
 * listeners.
 */
using System;

[Serializable()]
public class MessageAchievement : Message
{
	public object name;
	public object complete;
	public MessageAchievement(string name, float complete) : base("achievement", false)
	{
		this.name = name;
		this.complete = complete;
		Send();
	}
}
