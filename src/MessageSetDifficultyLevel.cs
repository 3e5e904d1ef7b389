/*
 * Sends the level, boxed into an object field, to the _SetDifficultyLevel method of
 * "setDifficultyLevel" listeners, which must unbox it as int.
 */
using System;

[Serializable()]
public class MessageSetDifficultyLevel : Message
{
	public object difficultyLevel;
	public MessageSetDifficultyLevel(int difficultyLevel) : base("setDifficultyLevel", false)
	{
		this.difficultyLevel = difficultyLevel;
		Send();
	}
}
