// Starts the host: options --prefs FILE, --user NAME, --gyro, --seed N, --leaderboard FILE; commands on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = null, user = null, leaderboard = null;
		bool gyro = false;
		int seed = 1;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--prefs": prefs = args[++i]; break;
				case "--user": user = args[++i]; break;
				case "--gyro": gyro = true; break;
				case "--seed": seed = int.Parse(args[++i]); break;
				case "--leaderboard": leaderboard = args[++i]; break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		var host = new Host(prefs, user, gyro, seed, leaderboard);
		string line;
		while ((line = Console.ReadLine()) != null && host.Run(line)) { }
		// The engine saves PlayerPrefs when the application quits.
		PlayerPrefs.Save();
		return 0;
	}
}
