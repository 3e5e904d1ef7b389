/*
 * Sends displayForced on the "forcedDisplayCentreButton" channel, where listeners receive it in
 * their _ForceDisplayCentreButton method.
 */
using System;

[Serializable()]
public class MessageForceDisplayCentreButton : Message
{
	public bool displayForced;
	public MessageForceDisplayCentreButton(bool displayForced) : base("forcedDisplayCentreButton", false)
	{
		this.displayForced = displayForced;
		Send();
	}
}
