using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable()]
public class Message
{
	public string listenerType;
	public string functionName;
	public Message(string @type)
	{
		listenerType = @type;
		// Drops the 7-character "Message" prefix, so MessageScorePoints calls _ScorePoints on
		// listeners.
		functionName = RuntimeServices.op_Addition("_", UnityRuntimeServices.GetTypeOf(this).ToString().Substring(7));
		// With no Messenger instance the message is dropped.
		if (Messenger.instance) Messenger.instance.Send(this);
	}
}
