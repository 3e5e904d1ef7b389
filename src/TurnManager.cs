using System;
using UnityEngine;

/// <summary>
/// Runs the turns of a level.
/// </summary>
[Serializable]
public class TurnManager : MonoBehaviour
{
	[NonSerialized]
	public static bool skillPaused;
	// Targets the current pull has left to bring down.
	[NonSerialized]
	public static int skeetsBeforeFade;
}
