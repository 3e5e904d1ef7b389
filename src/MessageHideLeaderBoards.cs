/*
 * Sent on construction over the "showLeaderBoards" channel, where it calls the listeners'
 * _HideLeaderBoards method.
 */
using System;

[Serializable()]
public class MessageHideLeaderBoards : Message
{
	public MessageHideLeaderBoards() : base("showLeaderBoards")
	{
	}
}
