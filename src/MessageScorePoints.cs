/*
 * Sends points over the "score" channel to the listeners' _ScorePoints method; Bomb sends 1 for
 * each target it hits.
 */
using System;

[Serializable()]
public class MessageScorePoints : Message
{
	public int points;
	public MessageScorePoints(int points) : base("score", false)
	{
		this.points = points;
		Send();
	}
}
