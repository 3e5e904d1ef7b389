using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// One run of the game through the host, as a player drives it, with the game's statics set back
/// to their start values first (each run of the real player is a new process).
/// </summary>
public class Play
{
	public Host host;
	public StringWriter output = new StringWriter();
	public string prefsFile = Path.GetTempFileName();

	public Play(string prefs = "", string user = null, bool gyro = false, int seed = 1, string leaderboard = null)
	{
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		StaticVars.isTouchScreen = StaticVars.showAds = StaticVars.liteMode = true;
		GameSettings.paused = SkeetShot.slowTimeMode = TurnManager.skillPaused = false;
		Shotgun.shouldDisplayFireButton = true;
		Shotgun.scatterAmount = 1;
		Social.scores.Clear();
		File.WriteAllLines(prefsFile, prefs.Split(';', System.StringSplitOptions.RemoveEmptyEntries)
			.Select(p => p.Split('=')).Select(p => p[0] + (int.TryParse(p[1], out _) ? "\tint\t" : "\tstring\t") + p[1]));
		Engine.echo = false;
		host = new Host(prefsFile, user, gyro, seed, leaderboard) { output = output };
	}

	public Play Run(params string[] lines)
	{
		foreach (string line in lines) host.Run(line);
		return this;
	}

	/// <summary>From the menu into a level by clicking the signs: mode (Tour, Arcade, Skill), difficulty, location.</summary>
	public Play Level(string mode = "Tour", string difficulty = "Easy", string location = "backyard_plane")
	{
		string sign = mode == "Tour" ? "txt_Tour" : mode == "Arcade" ? "txt_Speed_Skeet" : "txt_GoPro";
		return Run("wait 0.5", "click " + sign, "wait 2.5", "click txt_" + difficulty, "wait 2.5", "click " + location, "wait 1");
	}

	public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);
	public static T Get<T>(string name) => Find(name).GetComponent<T>();
	public static GameObject[] Targets() => Engine.Scene().Where(g => g.tag == "Target" && g.GetComponent<Rigidbody>()).ToArray();
	public static bool Logged(string text) => Engine.log.Any(l => l.Contains(text));
	public static int Count(string text) => Engine.log.Count(l => l.Contains(text));
	public static string Shown() => string.Join("\n", Engine.Scene().Select(g => g.GetComponent<GUIText>()).Where(t => t).Select(t => t.text));
	public string Screen()
	{
		output.GetStringBuilder().Clear();
		host.Run("screen");
		return output.ToString();
	}
	/// <summary>The player turns the shooting camera onto this target.</summary>
	public static void AimAt(GameObject target)
	{
		Transform cam = Host.View().transform;
		cam.rotation = Quaternion.LookRotation(target.transform.position - cam.position);
	}
}
