// Stand-in for the online leaderboard service that Scoreoid.cs calls: players (name, password,
// achievements field) and scores, kept in a file the host names (or in memory), each call answered
// in XML shaped as Scoreoid.cs reads it; a wrong password, an unknown or an existing player give an
// error element.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

public class LeaderboardService
{
	class Player
	{
		public string password;
		public string achievements = "";
	}

	Dictionary<string, Player> players = new Dictionary<string, Player>();
	List<(string user, int score, int difficulty)> scores = new List<(string, int, int)>();
	readonly string file;

	/// <summary>With a file, what it stores is read from it and written back after each change.</summary>
	public LeaderboardService(string file = null)
	{
		this.file = file;
		if (file == null || !File.Exists(file)) return;
		XElement root = XElement.Load(file);
		foreach (XElement p in root.Elements("player"))
			players[(string)p.Attribute("username")] = new Player { password = (string)p.Attribute("password"), achievements = (string)p.Attribute("achievements") };
		foreach (XElement s in root.Elements("score"))
			scores.Add(((string)s.Attribute("username"), (int)s.Attribute("score"), (int)s.Attribute("difficulty")));
	}

	string Save(string answer)
	{
		if (file != null)
			new XElement("leaderboard",
				players.Select(p => new XElement("player", new XAttribute("username", p.Key), new XAttribute("password", p.Value.password ?? ""), new XAttribute("achievements", p.Value.achievements))),
				scores.Select(s => new XElement("score", new XAttribute("username", s.user), new XAttribute("score", s.score), new XAttribute("difficulty", s.difficulty)))).Save(file);
		return answer;
	}

	static string Error(string text) => new XElement("error", text).ToString();
	static string Success(string text) => new XElement("success", text).ToString();

	/// <summary>Answers one call: the path names it, the form fields are its arguments.</summary>
	public string Handle(string path, Dictionary<string, string> form)
	{
		form.TryGetValue("username", out string user);
		form.TryGetValue("password", out string password);
		players.TryGetValue(user ?? "", out Player player);
		int Number(string key) => form.TryGetValue(key, out string v) && int.TryParse(v, out int n) ? n : 0;
		switch (path.Substring(path.LastIndexOf('/') + 1))
		{
			case "getPlayer":
				if (player == null) return Error("Player not found");
				if (player.password != password) return Error("Wrong password");
				return new XElement("players", new XElement("player", new XAttribute("username", user))).ToString();
			case "createPlayer":
				if (string.IsNullOrEmpty(user)) return Error("No username");
				if (player != null) return Error("Username already taken");
				players[user] = new Player { password = password };
				return Save(Success("The player has been created"));
			case "countBestScores":
				return new XElement("scores", scores.Where(s => s.difficulty == Number("difficulty")).Select(s => s.user).Distinct().Count()).ToString();
			case "getBestScores":
				var best = scores.Where(s => s.difficulty == Number("difficulty")).GroupBy(s => s.user)
					.Select(g => (user: g.Key, score: g.Max(s => s.score))).OrderByDescending(s => s.score).Take(Number("limit"));
				return new XElement("scores", best.Select(s => new XElement("player", new XAttribute("username", s.user),
					new XElement("score", new XAttribute("score", s.score), new XAttribute("difficulty", Number("difficulty")))))).ToString();
			case "getPlayerField":
				if (player == null) return Error("Player not found");
				return new XElement("achievements", player.achievements).ToString();
			case "editPlayer":
				if (player == null || player.password != password) return Error("Wrong password");
				if (form.TryGetValue("achievements", out string achievements)) player.achievements = achievements;
				return Save(Success("The player has been updated"));
			case "createScore":
				if (string.IsNullOrEmpty(user)) return Error("No username");
				scores.Add((user, Number("score"), Number("difficulty")));
				return Save(Success("The score has been saved"));
		}
		return Error("Unknown call " + path);
	}
}
