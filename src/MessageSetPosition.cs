using System;

/// <summary>
/// Listener type is "position"; the handler is _SetPosition.
/// </summary>
[Serializable()]
public class MessageSetPosition : Message
{
	public int position;
	public MessageSetPosition(int position) : base("position")
	{
		this.position = position;
	}
}
