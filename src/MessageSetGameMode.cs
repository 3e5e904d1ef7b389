/*
 * Sends the mode, boxed into an object field, to the _SetGameMode method of "setGameMode"
 * listeners.
 */
using System;

[Serializable()]
public class MessageSetGameMode : Message
{
	public object gameMode;
	public MessageSetGameMode(int gameMode) : base("setGameMode", false)
	{
		this.gameMode = gameMode;
		Send();
	}
}
