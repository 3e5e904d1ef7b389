/*
 * Sent on construction over the "showLeaderBoards" channel, where it calls _ShowLeaderBoards. It
 * shares that channel with MessageHideLeaderBoards, and the two are told apart by method name.
 */
using System;

[Serializable()]
public class MessageShowLeaderBoards : Message
{
	public MessageShowLeaderBoards() : base("showLeaderBoards")
	{
	}
}
