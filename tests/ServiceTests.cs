/*
 * Runs the game's platform and online services through Play. It covers score and achievement
 * reports turned into logged plugin calls and stored bests, and the rating prompt. It also covers
 * the online leaderboard and achievement screens drawn by the GUI, player name and password
 * checks, and the ScoreSorter order. Reports are sent by constructing message objects, and screens
 * are reached by clicking signs and then buttons found in GUI.drawn.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;

public class ServiceTests
{
	[Fact]
	public void J21_PlatformGamesServices()
	{
		var play = new Play(user: "alice").Run("wait 0.1");
		Assert.Equal("alice", PlayerPrefs.GetString("Player Name", ""));
		new MessageReportScores(0, 3, 120);
		Assert.True(Play.Logged("Plugin ReportScoreAndroid CgkIl4emwLYdEAIQCw 120"));
		Assert.True(Play.Logged("Plugin ReportScoreAndroid CgkIl4emwLYdEAIQEg 120"));
		Assert.Equal(120, PlayerPrefs.GetInt("ArcadeBestScore"));
		new MessageReportScores(1, 9, 30);
		Assert.True(Play.Logged("Plugin ReportScoreAndroid CgkIl4emwLYdEAIQBw 30"));
		Assert.Equal(30, PlayerPrefs.GetInt("FastestSkillTime"));
		// A report with first argument 1 fills FastestSkillTime and leaves the 120 stored from the
		// report with first argument 0.
		Assert.Equal(120, PlayerPrefs.GetInt("ArcadeBestScore"));
		new MessageAchievement("Quad Hit", 1);
		Assert.True(Play.Logged("Plugin ReportProgress CgkIl4emwLYdEAIQFA"));
		GameCenter center = Play.Get<GameCenter>("Settings");
		center.ReportScore(150L, "CgkIl4emwLYdEAIQCw");
		center.LoadScores("CgkIl4emwLYdEAIQCw");
		Assert.True(Play.Logged("Reported score successfully"));
		Assert.True(Play.Logged("Got 1 scores"));
	}

	[Fact]
	public void J21_Rating_is_asked_after_10_reports_unless_rated_and_names_map_to_ids()
	{
		// Starting from nine stored reports and no user, sign-in fails. The next two reports bring
		// no rating prompt, and the third brings it once.
		new Play("NumberOfHighScore=9").Run("wait 0.1");
		Assert.True(Play.Logged("Failed to authenticate"));
		Assert.Equal("", PlayerPrefs.GetString("Player Name", ""));
		new MessageReportScores(0, 1, 5);
		new MessageReportScores(0, 10, 5);
		Assert.False(Play.Logged("Plugin RateDialogPopUp"));
		Assert.True(Play.Logged("Plugin ReportScoreAndroid CgkIl4emwLYdEAIQCA 5"));
		new MessageReportScores(0, 2, 5);
		Assert.Equal(1, Play.Count("Plugin RateDialogPopUp"));
		new Play("NumberOfHighScore=20;Rated=1").Run("wait 0.1");
		new MessageReportScores(0, 2, 5);
		Assert.False(Play.Logged("Plugin RateDialogPopUp"));
		new MessageAchievement("Unique", 1);
		Assert.Equal(3, Play.Count("Plugin ReportProgressIncrement"));
		new MessageAchievement("Bomberman", 1);
		Assert.True(Play.Logged("Plugin ReportProgress null"));
	}

	/// <summary>
	/// Starts the coroutine on the Scoreoid component and advances play by 0.1 seconds so its
	/// request runs before the asserts; the same enumerator is returned.
	/// </summary>
	static IEnumerator Run(Play play, IEnumerator call)
	{
		Play.Get<Scoreoid>("Settings").StartCoroutine(call);
		play.Run("wait 0.1");
		return call;
	}

	/// <summary>Clicks a button the GUI drew in the last frame, found by the start of its line.</summary>
	static void ClickDrawn(Play play, string button)
	{
		string line = GUI.drawn.First(d => d.StartsWith(button));
		// Splits the text after "(x:" at commas and the closing bracket and keeps what follows
		// each colon; the first piece has no colon, so IndexOf gives -1 and the whole piece is
		// kept. "(x:420, y:20, width:350, height:150)" yields 420 and 20.
		string[] r = line.Substring(line.IndexOf("(x:") + 3).Split(',', ')').Select(p => p.Substring(p.IndexOf(':') + 1)).ToArray();
		float x = float.Parse(r[0], CultureInfo.InvariantCulture) + 1, y = float.Parse(r[1], CultureInfo.InvariantCulture) + 1;
		// Adding one lands inside the button. GUI y counts from the top and the click counts from
		// the bottom, hence Screen.height minus y.
		play.Run("click " + x + " " + (Screen.height - y));
	}

	[Fact]
	public void J22_OnlineLeaderboard()
	{
		string board = Path.GetTempFileName();
		// Deleting the temp file means the leaderboard starts with no stored data.
		File.Delete(board);
		var play = new Play(user: "bob", leaderboard: board).Level("Arcade", "Hard").Run("wait 3", "press Z", "wait 0.25");
		// A narrow spread and no gun offset let the aimed shots hit the single target and then the
		// rightmost one.
		Play.Get<Shotgun>("ShootingCamera").pelletSpread = 0.5f;
		Shotgun.gunOffsetAngle = 0;
		Play.AimAt(Play.Targets().Single());
		play.Run("press Jump", "wait 0.3");
		Play.AimAt(Play.Targets().OrderBy(t => t.transform.position.x).Last());
		play.Run("press Jump");
		Assert.Contains("Skill Shot! Speed:", Play.Shown());
		play = new Play(user: "bob", leaderboard: board).Run("wait 0.5", "click txt_Trophy", "wait 3", "click leaderboard_plane", "wait 0.3");
		Assert.Contains(GUI.drawn, d => d.StartsWith("label \"bob\" (x:25,"));
		play.Run("click like_plane", "wait 0.1");
		Assert.False(Play.Logged("OpenURL"));
		ClickDrawn(play, "button [backRight]");
		play.Run("wait 0.1");
		Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("label \"bob\""));
		Assert.True(Play.Get<MenuBehaviour>("Main Camera").menuEnable);
	}

	[Fact]
	public void J22_Players_passwords_achievements_and_the_window_around_the_player()
	{
		var play = new Play(user: "bob").Run("wait 0.1");
		Scoreoid scoreoid = Play.Get<Scoreoid>("Settings");
		Run(play, scoreoid.CheckNewPlayer("bob", ""));
		Assert.False(Play.Logged("Sound curse"));
		Run(play, scoreoid.CheckPlayer("bob", "wrong"));
		Assert.Equal(1, Play.Count("Sound curse"));
		Run(play, scoreoid.CheckNewPlayer("bob", "other"));
		Assert.Equal(2, Play.Count("Sound curse"));
		// Eleven other players score 100 to 110, all above bob's 50. The view around bob leaves
		// out player8 until the up button is used, and no down button is drawn.
		for (int i = 0; i < 11; i++)
		{
			scoreoid.username = "player" + i;
			new MessageReportScores(0, 1, 100 + i);
		}
		scoreoid.username = "bob";
		new MessageReportScores(0, 1, 50);
		new MessageReportScores(1, 1, 70);
		scoreoid.LoginDone();
		// Double Hit is sent twice with frames in between, but the last assert expects the
		// player-updated request to complete only once.
		new MessageAchievement("Double Hit", 1);
		play.Run("wait 0.2");
		new MessageAchievement("Double Hit", 1);
		play.Run("wait 0.2", "click txt_Trophy", "wait 3", "click leaderboard_plane", "wait 0.3");
		foreach (string column in new[] { "Easy", "Medium", "Hard" }) Assert.Contains(GUI.drawn, d => d.StartsWith("label \"" + column + "\""));
		Assert.Contains(GUI.drawn, d => d.StartsWith("label \"70\""));
		Assert.Contains(GUI.drawn, d => d.StartsWith("label \"bob\""));
		Assert.Contains(GUI.drawn, d => d.StartsWith("texture [badge]"));
		Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("label \"player8\""));
		Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("button [down]"));
		ClickDrawn(play, "button [up]");
		play.Run("wait 0.1");
		Assert.Contains(GUI.drawn, d => d.StartsWith("label \"player8\""));
		ClickDrawn(play, "button \"Achievements\"");
		play.Run("wait 0.1");
		Assert.Equal(20, GUI.drawn.Count(d => d.StartsWith("label")));
		Assert.Single(GUI.drawn, d => d.StartsWith("texture [badgeLarge]"));
		Assert.Equal(1, Play.Count("request completed!: <success>The player has been updated"));
	}

	[Fact]
	public void J22_The_achievements_view_opens_without_a_user()
	{
		var play = new Play().Run("wait 0.1", "click txt_Trophy", "wait 3", "click leaderboard_plane", "wait 0.3");
		ClickDrawn(play, "button \"Achievements\"");
		play.Run("wait 0.1");
		Assert.Contains(GUI.drawn, d => d.StartsWith("button \"Leaderboards\""));
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void J22_ScoreSorter_orders_rows_by_score_highest_first()
	{
		// Each row holds a score, then a name; sorting gives 12, 9, 5, so b, c, a.
		var rows = new ArrayList { new Array(5, "a"), new Array(12, "b"), new Array(9, "c") };
		rows.Sort(new ScoreSorter());
		Assert.Equal(new object[] { "b", "c", "a" }, rows.Cast<Array>().Select(r => r[1]).ToArray());
		// An argument that is not an Array compares as equal.
		Assert.Equal(0, new ScoreSorter().Compare("x", new Array(1, "y")));
	}
}
