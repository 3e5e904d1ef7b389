using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the turns of a level with the pull patterns SkeetShot knows: tour cycles patterns 0 to 3
/// with a reload after each pull, arcade starts its bursts (4 to 6), and skill runs waves of
/// pattern 7 that grow by two targets each time.
/// </summary>
[Serializable]
public class TurnManager : MonoBehaviour
{
	[NonSerialized]
	public static bool skillPaused;
	// Targets the current pull has left to bring down.
	[NonSerialized]
	public static int skeetsBeforeFade;
	private int gameMode;
	private int difficulty;
	private int pullPattern;
	private int skillWaves = 2;
	private bool counting;
	private GameObject pullButton;
	public virtual void Awake()
	{
		pullButton = GameObject.Find("ButtonPull");
	}
	public virtual void Start()
	{
		Messenger.instance.Listen("difficultyLevel", this);
		Messenger.instance.Listen("gameMode", this);
		Messenger.instance.Listen("pullButtonPressed", this);
		Messenger.instance.Listen("skeetDown", this);
	}
	public virtual void _DifficultyLevel(MessageDifficultyLevel msg)
	{
		difficulty = msg.difficultyLevel;
	}
	/// <summary>
	/// Tour starts with pattern 0, which SkeetShot holds from the start.
	/// </summary>
	public virtual void _GameMode(MessageGameMode msg)
	{
		gameMode = msg.gameMode;
		if (gameMode == 1)
			new MessagePullReady(4 + difficulty);
		else if (gameMode == 2)
			new MessagePullReady(7, skillWaves);
	}
	/// <summary>
	/// Arcade bursts keep no count.
	/// </summary>
	public virtual void _PullButtonPressed(MessagePullButtonPressed msg)
	{
		counting = gameMode != 1;
		if (gameMode == 0)
			skeetsBeforeFade = pullPattern < 2 ? 1 : 2;
		else if (gameMode == 2)
			skeetsBeforeFade = (skillWaves / 2) * 2;
	}
	public virtual IEnumerator _SkeetDown(MessageSkeetDown msg)
	{
		if (!counting)
			yield break;
		skeetsBeforeFade--;
		if (skeetsBeforeFade > 0)
			yield break;
		counting = false;
		if (gameMode == 0)
		{
			new MessageReload();
			// The next pull comes after the reload, which puts the safety on at 0.3 s.
			yield return new WaitForSeconds(0.4f);
			pullPattern = (pullPattern + 1) % 4;
			new MessagePullReady(pullPattern);
		}
		else
		{
			skillPaused = true;
			skillWaves += 2;
			new MessagePullReady(7, skillWaves);
		}
		// SkeetShot takes a pull only after its next Update has seen the pull ready.
		yield return null;
		pullButton.SetActive(true);
	}
}
