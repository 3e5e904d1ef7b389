/*
 * Sends special to the _SpecialSkeetHit method of "specialSkeetHit" listeners; Bomb sends a
 * skeet's specialFlag, or 10 when it sets off another bomb.
 */
using System;

[Serializable()]
public class MessageSpecialSkeetHit : Message
{
	public int special;
	public MessageSpecialSkeetHit(int special) : base("specialSkeetHit", false)
	{
		this.special = special;
		Send();
	}
}
