/*
 * Sends pullDetails and pullSkillWaves to the _PullReady method of "pullReady" listeners. Both
 * constructors fill the two fields before Send; the one-argument form sets pullSkillWaves to 0.
 */
using System;

[Serializable()]
public class MessagePullReady : Message
{
	public int pullDetails;
	public int pullSkillWaves;
	public MessagePullReady(int pullDetails) : base("pullReady", false)
	{
		this.pullDetails = pullDetails;
		this.pullSkillWaves = 0;
		Send();
	}
	public MessagePullReady(int pullDetails, int pullSkillWaves) : base("pullReady", false)
	{
		this.pullDetails = pullDetails;
		this.pullSkillWaves = pullSkillWaves;
		Send();
	}
}
