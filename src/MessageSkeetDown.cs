using System;

/// <summary>
/// Sent to "skeetDown" listeners, which receive it via _SkeetDown.
/// </summary>
[Serializable()]
public class MessageSkeetDown : Message
{
	public int specialFlag2;
	public MessageSkeetDown(int specialFlag2) : base("skeetDown", false)
	{
		this.specialFlag2 = specialFlag2;
		Send();
	}
}
