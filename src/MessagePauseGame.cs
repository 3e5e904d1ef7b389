/*
 * Sends shouldPause to the _PauseGame method of "pauseGame" listeners after setting it.
 */
using System;

[Serializable()]
public class MessagePauseGame : Message
{
	public bool shouldPause;
	public MessagePauseGame(bool shouldPause) : base("pauseGame", false)
	{
		this.shouldPause = shouldPause;
		Send();
	}
}
