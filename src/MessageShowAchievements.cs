/*
 * A fieldless notice sent on construction, which calls _ShowAchievements on "showAchievements"
 * listeners.
 */
using System;

[Serializable()]
public class MessageShowAchievements : Message
{
	public MessageShowAchievements() : base("showAchievements")
	{
	}
}
