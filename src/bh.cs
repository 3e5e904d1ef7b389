using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The unlock overlay on MenuBehaviour.unlockLocation. Modes and difficulties are numbered as the
/// menu stores them: Tour, Arcade, Skill and Easy, Medium, Hard.
/// </summary>
[System.Serializable]
public class bh : MonoBehaviour
{
	public int location;
	public int mode;
	public int diff;
	public GameObject updateObj;
	private static string[] modeNames = new string[] { "Tour", "Arcade", "Skill" };
	private static string[] diffNames = new string[] { "Easy", "Medium", "Hard" };
	/// <summary>
	/// A saved value of N leaves the checks below N open; the default is 1.
	/// </summary>
	public static bool isLocked(int location, int mode, int difficulty)
	{
		return location >= PlayerPrefs.GetInt(modeNames[mode] + " " + diffNames[difficulty] + " Location Unlocked", 1);
	}
	/// <summary>
	/// The menu passes one below the location's number, as it does to isLocked, and shows the
	/// overlay only afterwards, so its text is looked up while it is still inactive.
	/// </summary>
	public virtual void ShowUnlock()
	{
		GetComponentInChildren<Text>(true).text = "Location " + (location + 1) + " is locked in " + modeNames[mode] + " " + diffNames[diff];
	}
}
