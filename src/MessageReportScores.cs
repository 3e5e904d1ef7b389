/*
 * Sends difficulty, location and score together to the _ReportScores method of "reportScores"
 * listeners, setting all three before Send.
 */
using System;

[Serializable()]
public class MessageReportScores : Message
{
	public int difficulty;
	public int location;
	public int score;
	public MessageReportScores(int difficulty, int location, int score) : base("reportScores", false)
	{
		this.difficulty = difficulty;
		this.location = location;
		this.score = score;
		Send();
	}
}
