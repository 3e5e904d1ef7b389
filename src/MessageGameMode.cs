/*
 * Sends gameMode to the _GameMode method of "gameMode" listeners after setting it.
 */
using System;

[Serializable()]
public class MessageGameMode : Message
{
	public int gameMode;
	public MessageGameMode(int gameMode) : base("gameMode", false)
	{
		this.gameMode = gameMode;
		Send();
	}
}
