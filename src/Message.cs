using System;

[Serializable()]
public class Message
{
	public string listenerType;
	public string functionName;
	public Message(string @type) : this(@type, true)
	{
	}
	/// <summary>
	/// A message that carries fields passes send false and calls Send once they are set, so its
	/// listeners read the values rather than the defaults.
	/// </summary>
	protected Message(string @type, bool send)
	{
		listenerType = @type;
		// Drops the 7-character "Message" prefix, so MessageScorePoints calls _ScorePoints on
		// listeners.
		functionName = "_" + GetType().ToString().Substring(7);
		if (send) Send();
	}
	protected void Send()
	{
		// With no Messenger instance the message is dropped.
		if (Messenger.instance) Messenger.instance.Send(this);
	}
}
