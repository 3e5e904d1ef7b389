// Stand-in for the platform's sign-in and leaderboard service (UnityEngine.Social): the local
// user signs in with the name the host gives, or fails with none; score reports are recorded,
// every report is answered with success; LoadScores hands back the scores recorded for a board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string leaderboardID { get; }
		long value { get; }
	}

	public interface IAchievement { }

	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		string userName { get; }
		string id { get; }
		bool underage { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Score : IScore
		{
			public string leaderboardID { get; set; }
			public long value { get; set; }
		}

		class LocalUser : ILocalUser
		{
			public string userName { get; set; }
			public string id { get; set; }
			public bool underage => false;
			public void Authenticate(Action<bool> callback)
			{
				userName = signInName;
				id = signInName == null ? null : "local:" + signInName;
				callback(signInName != null);
			}
		}

		/// <summary>Set by the host (--user); null makes the sign-in fail.</summary>
		public static string signInName;
		public static ILocalUser localUser = new LocalUser();
		public static List<IScore> scores = new List<IScore>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores.Add(new Score { leaderboardID = board, value = score });
			callback(true);
		}
		public static void ReportProgress(string achievementID, double percent, Action<bool> callback) => callback(true);
		public static void LoadScores(string board, Action<IScore[]> callback) =>
			callback(scores.Where(s => s.leaderboardID == board).ToArray());
	}
}
