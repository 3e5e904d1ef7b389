/*
 * Connects the game's Messenger events to Unity's Social API and to other components on this same
 * GameObject. Start authenticates the local user and registers this component for four message
 * names. The underscore handlers then turn each message into store ids and pass them by
 * SendMessage to any component here that has a method such as ReportScoreAndroid, ReportProgress
 * or ReportProgressIncrement. Score reporting also keeps PlayerPrefs counters that decide when a
 * rating prompt is raised. The public Social wrappers only log the results of their asynchronous
 * callbacks.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class GameCenter : MonoBehaviour
{
	public virtual void Start()
	{
		// Authentication is asynchronous. ProcessAuthentication runs later with the outcome, so
		// the saved player name is not there yet when Start returns.
		Social.localUser.Authenticate(ProcessAuthentication);
		// The component passes itself, so the Messenger holds a reference to it for each of these
		// four names.
		Messenger.instance.Listen("showLeaderBoards",this);
		Messenger.instance.Listen("showAchievements",this);
		Messenger.instance.Listen("reportScores",this);
		Messenger.instance.Listen("achievement",this);
	}
	
	/// <summary>
	/// This is the callback for the Authenticate call in Start. On success it stores the platform
	/// user name under the "Player Name" PlayerPrefs key and logs the name, the id and the underage
	/// flag.
	/// </summary>
	public virtual void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
			string debugLine = "Username: " + Social.localUser.userName + "\nUser ID: " + Social.localUser.id + "\nIsUnderage: " + Social.localUser.underage;
			string playerName = Social.localUser.userName;
			Debug.Log(playerName);
			PlayerPrefs.SetString("Player Name", playerName);
			object myPlayerName = null;
			string myPlayerNameDefaultValue = "Player Name";
			PlayerPrefs.GetString(myPlayerNameDefaultValue, ((string)(myPlayerName)));
			Debug.Log("Initialized player name is:" + myPlayerName);
			Debug.Log(debugLine);
		}
		else
		{
			Debug.Log("Failed to authenticate");
		}
	}
	
	/// <summary>
	/// This logs how many achievements were loaded, and an empty array is logged as an error. It
	/// then reports full completion (100 percent) for one fixed achievement, whatever was loaded.
	/// </summary>
	public virtual void ProcessLoadedAchievements (UnityEngine.SocialPlatforms.IAchievement[] achievements) {
		if (achievements.Length == 0)
			Debug.Log ("Error: no achievements found");
		else
			Debug.Log ("Got " + achievements.Length + " achievements");
		
		// You can also call into the functions like this
		Social.ReportProgress("Achievement01", 100.0f, result => {
			if (result)
				Debug.Log ("Successfully reported achievement progress");
			else
				Debug.Log ("Failed to report achievement");
		});
	}
	public virtual void ReportScore (object score, object leaderboardID)
	{
		Debug.Log ("Reporting score " + score + " on leaderboard " + leaderboardID);
		// The score arrives boxed as an object, and the Boo runtime helper converts it to the long
		// that Social.ReportScore needs. A leaderboardID that is not a string makes the cast throw
		// InvalidCastException.
		long myScore = Boo.Lang.Runtime.RuntimeServices.UnboxInt64(score);
		Social.ReportScore(myScore, (string)leaderboardID, delegate(bool success) {			Debug.Log(success ? "Reported score successfully" : "Failed to report score");		});
	}
	
	public virtual void LoadScores (object leaderboardID)
	{
		// Only the number of loaded scores is logged. The entries themselves are never read.
		Social.LoadScores((string)leaderboardID, delegate(UnityEngine.SocialPlatforms.IScore[] scores) {			if (scores.Length > 0)			{				Debug.Log ("Got " + scores.Length + " scores");				Debug.Log ("Leaderboard:\n");			}			else			{				Debug.Log ("No scores loaded");			}		});
	}
	//This function MUST be called in order to support Messenger
	//It is how messages are passed
	//It should be looking for specific functions based upon the message type
	//In turn these functions will pass the actual message content
	public virtual void _ShowLeaderBoards (MessageShowLeaderBoards msg)
	{
		// Unity's SendMessage calls a showLeaderBoards method on any component of this GameObject.
		// DontRequireReceiver keeps it quiet when no component has one.
		SendMessage("showLeaderBoards",SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void _ShowAchievements (MessageShowAchievements msg)
	{
		SendMessage("showAchievements",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// This maps the message's location (1 to 11) to a leaderboard id and sends "id score" strings
	/// to ReportScoreAndroid. The NumberOfHighScore counter goes up on every call, whatever the
	/// location.
	/// </summary>
	public virtual void _ReportScores (MessageReportScores msg)
	{
		int location = msg.location;
		int difficulty = msg.difficulty;
		int num = PlayerPrefs.GetInt("NumberOfHighScore", 0) + 1;
		PlayerPrefs.SetInt("NumberOfHighScore", num);
		int score = msg.score;
		object id = null;
		
		switch (location)
		{
		    //Ball Throw
			case 1:
				// In each of locations 1 to 9 all three difficulty cases pick the same id, so
				// difficulty never changes the board. A difficulty outside 0 to 2 leaves id null.
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQCQ";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQCQ";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQCQ";
							break;
					}
				break;
			case 2:
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQCg";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQCg";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQCg";
							break;
					}
				break;
			case 3:
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQCw";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQCw";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQCw";
							break;
					}
				break;
			case 4:
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQDA";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQDA";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQDA";
							break;
					}
				break;
			case 5:
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQDQ";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQDQ";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQDQ";
							break;
					}
				break;
			case 6:
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQDg";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQDg";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQDg";
							break;
					}
				break;
			case 7:
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQDw";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQDw";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQDw";
							break;
					}
				break;
			case 8:
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQEA";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQEA";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQEA";
							break;
					}
				break;
			case 9:
				switch (difficulty)
					{
						case 0:
							id = "CgkIl4emwLYdEAIQBw";
							break;
						case 1:
							id = "CgkIl4emwLYdEAIQBw";
							break;
						case 2:
							id = "CgkIl4emwLYdEAIQBw";
							break;
					}
				// Location 9 reports here and saves the score as FastestSkillTime. The second
				// switch skips 9, so it reaches none of the extra boards.
				SendMessage("ReportScoreAndroid",(id + " " + score.ToString()), SendMessageOptions.DontRequireReceiver);
				PlayerPrefs.SetInt("FastestSkillTime", score);
				break;
			case 10:
				// Locations 10 and 11 send fixed ids directly. Like 9, they are left out of the
				// second switch.
				SendMessage("ReportScoreAndroid", ("CgkIl4emwLYdEAIQCA " + score.ToString()), SendMessageOptions.DontRequireReceiver);
				break;
			case 11:
				SendMessage("ReportScoreAndroid", ( "CgkIl4emwLYdEAIQJA " + score.ToString()), SendMessageOptions.DontRequireReceiver);
				break;
		}
		
		// The general reports go out for every location except 9, 10 and 11. That includes values
		// outside 1 to 11, for which id is still null.
		switch (location)
		{
		     case 9:
		     break;
		     case 10:
		     break;
		     case 11:
		     break;
		     default:
		     // Each payload is one string made of the id, a space and the score. For example,
		     // location 2 with score 450 sends that location's id, then " 450". The same score
		     // then goes to two more fixed boards.
		     SendMessage("ReportScoreAndroid",(id + " " + score.ToString()), SendMessageOptions.DontRequireReceiver);
		     SendMessage("ReportScoreAndroid",("CgkIl4emwLYdEAIQEg " + score.ToString()), SendMessageOptions.DontRequireReceiver);
		     SendMessage("ReportScoreAndroid",("CgkIl4emwLYdEAIQBg " + score.ToString()), SendMessageOptions.DontRequireReceiver);
		     // ArcadeBestScore is simply overwritten with this score and is not compared with the
		     // stored value.
		     PlayerPrefs.SetInt("ArcadeBestScore", score);
		     // The counter was raised at the top of the method, so on the eleventh call the count
		     // is 11 > 10 and the prompt fires. It fires again on every later call until Rated is
		     // set to nonzero.
		     if (PlayerPrefs.GetInt("NumberOfHighScore", 0) > 10 && PlayerPrefs.GetInt("Rated", 0) == 0)
		     {
		         SendMessage("RateDialogPopUp",SendMessageOptions.DontRequireReceiver);
		     }
		     break;
		}
	}
	
	/// <summary>
	/// This maps an achievement's display name to its id by exact, case-sensitive string
	/// comparison, then passes the id on by SendMessage.
	/// </summary>
	public virtual void _Achievement (MessageAchievement msg)
	{
		string achievementName = (string)msg.name;
		string achievementID = null;
			
		if (achievementName == "Double Hit")
		{
			achievementID = "CgkIl4emwLYdEAIQBQ";
		}
		else if (achievementName == "Triple Hit")
		{
			achievementID = "CgkIl4emwLYdEAIQEw";
		}
		else if (achievementName == "Quad Hit")
		{
			achievementID = "CgkIl4emwLYdEAIQFA";
		}
		else if (achievementName == "Quint Hit")
		{
			achievementID = "CgkIl4emwLYdEAIQFQ";
		}
		else if (achievementName == "Mega Hit")
		{
			achievementID = "CgkIl4emwLYdEAIQFg";
		}
		else if (achievementName == "5x Streak")
		{
			achievementID = "CgkIl4emwLYdEAIQGw";
		}
		else if (achievementName == "10x Streak")
		{
			achievementID = "CgkIl4emwLYdEAIQAQ";
		}
		else if (achievementName == "20x Streak")
		{
			achievementID = "CgkIl4emwLYdEAIQAg";
		}
		else if (achievementName == "30x Streak")
		{
			achievementID = "CgkIl4emwLYdEAIQAw";
		}
		else if (achievementName == "50x Streak")
		{
			achievementID = "CgkIl4emwLYdEAIQBA";
		}
		else
		{
			if (achievementName == "Duck Hunter")
			{
				achievementID = "CgkIl4emwLYdEAIQHw";
			}
			else
			{
				if (achievementName == "Bomberman")
				{
				}
				else
				{
					if (achievementName == "Super Bomberman"){}
					else
					{
						if (achievementName == "Perfect Arcade Level")
						{
							achievementID = "CgkIl4emwLYdEAIQGQ";
						}
						else if (achievementName == "Sureshot Arcade Level")
						{
							achievementID = "CgkIl4emwLYdEAIQFw";
						}
						else if (achievementName == "Perfect Tour Round")
						{
							achievementID = "CgkIl4emwLYdEAIQGg";
						}
						else if (achievementName == "Perfect Tour Level")
						{
							achievementID = "CgkIl4emwLYdEAIQGQ";
						}
						else if (achievementName == "Easy Gold")
						{
							achievementID = "CgkIl4emwLYdEAIQHA";
						}
						else if (achievementName == "Medium Gold")
						{
							achievementID = "CgkIl4emwLYdEAIQHQ";
						}
						else if (achievementName == "Hard Gold")
						{
							achievementID = "CgkIl4emwLYdEAIQHg";
						}
						else if (achievementName == "Low Arcade Score")
						{
							achievementID = "CgkIl4emwLYdEAIQIA";
						}
						else if (achievementName == "Unique")
						{
							// "Unique" is a marker value, not an id. The check below turns it into
							// three separate sends.
							achievementID = "Unique";
						}
					}
				}
			}
		}
		
		// The marker sends ReportProgressIncrement three times, once for each of three ids,
		// instead of one ReportProgress.
		if (achievementID == "Unique")
		{
			SendMessage("ReportProgressIncrement",("CgkIl4emwLYdEAIQIQ"), SendMessageOptions.DontRequireReceiver);
			SendMessage("ReportProgressIncrement",("CgkIl4emwLYdEAIQIg"), SendMessageOptions.DontRequireReceiver);
			SendMessage("ReportProgressIncrement",("CgkIl4emwLYdEAIQIw"), SendMessageOptions.DontRequireReceiver);
		}
		
		else
		{		SendMessage("ReportProgress",(achievementID), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// An ad is shown only when StaticVars.showAds is true and Unity Ads reports one ready.
	/// Otherwise nothing happens.
	/// </summary>
	public virtual void ShowInterstitialAd()
	{
			bool a = true;
			if ((StaticVars.showAds == a) && Advertisement.IsReady ()) {
				Advertisement.Show ();
			}
	}
}
