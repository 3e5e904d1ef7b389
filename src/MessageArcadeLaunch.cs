/*
 * Carries the launch type, delay and wave count to "arcadeLaunch" listeners, setting all three
 * before Send so handlers read them.
 */
using System;

[Serializable()]
public class MessageArcadeLaunch : Message
{
	public float delay;
	public int type;
	public int waves;
	public MessageArcadeLaunch(int type, float delay, int waves) : base("arcadeLaunch", false)
	{
		this.type = type;
		this.delay = delay;
		this.waves = waves;
		Send();
	}
}
