/*
 * Sends difficultyLevel to the _DifficultyLevel method of "difficultyLevel" listeners once the
 * field is set.
 */
using System;

[Serializable()]
public class MessageDifficultyLevel : Message
{
	public int difficultyLevel;
	public MessageDifficultyLevel(int difficultyLevel) : base("difficultyLevel", false)
	{
		this.difficultyLevel = difficultyLevel;
		Send();
	}
}
