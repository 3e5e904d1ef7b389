/*
 * Shows an in-game leaderboard and achievement screen backed by a remote score service, reached by
 * form POSTs over HTTPS. Coroutines send each request with APIID and CHGameID, wait on the WWW
 * object, and parse the XML reply into fields: best scores per difficulty into three ArrayLists,
 * comma-separated achievement names per player into achievementHash, and login outcomes into check
 * and checkNew. OnGUI draws from those fields on each GUI event and starts fetches when data is
 * missing, so drawing and network work share state only through these fields. Difficulty is
 * 0-based locally and sent 1-based.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Xml;

[System.Serializable]
public class Scoreoid : MonoBehaviour
{
    public GUISkin customSkin, customSkinSmall, customSkinTiny;
    public Texture loginTex;
    public Texture buttonUp, buttonDown;
    public AudioClip curseSound;
    public Texture achieveTex, achieveTexLg;

    public string username;

    private LoginMenu menu;
    private bool newplayer;
    private bool loggedOn;
    private string usernameTemp = string.Empty;
    private string passTemp = string.Empty;

    private bool showLeaderBoard;
    private bool showAchievements;

    private ArrayList scoreDictEasy;
    private ArrayList scoreDictMedium;
    private ArrayList scoreDictHard;
    /// <summary>
    /// Rank each difficulty column (0 easy, 1 medium, 2 hard) is centred on; -1 means centre on the
    /// player's own row, and the scroll buttons replace it with an explicit rank.
    /// </summary>
    private Array rankScroll = new Array(-1, -1, -1);

    /// <summary>
    /// Number of best scores per difficulty from countBestScores, later sent as the limit for
    /// getBestScores so the whole list is fetched.
    /// </summary>
    private Array rankCount = new Array(0, 0, 0);
    /// <summary>
    /// Set true when a fetch for that difficulty is started; only a failed count request sets it
    /// back to false, which makes DrawScores try again on a later GUI event.
    /// </summary>
    private bool[] gotScores = new bool[3];

    /// <summary>
    /// Username to comma-separated achievement names; an empty string means none or a fetch still
    /// pending.
    /// </summary>
    private Hashtable achievementHash = new Hashtable();
    /// <summary>
    /// Order sets the layout in DisplayBadges: with numBadgesPerCol at 10, these 20 entries fill
    /// two columns.
    /// </summary>
    private string[] badgeList = new string[] {"Easy Gold", "Medium Gold", "Hard Gold", "Double Hit", "Triple Hit", "Quad Hit", "Quint Hit", "Mega Hit", "5x Streak", "10x Streak", "20x Streak", "30x Streak", "40x Streak", "Sureshot Arcade Level", "Perfect Arcade Level", "Perfect Tour Round", "Perfect Tour Level", "Bomberman", "Super Bomberman", "Duck Hunter"};

    private string scores;
    private bool checkNew;
    private bool check;
    private bool loginError;

    private float welcomeTimer;
    private float welcomeTime = 15f;

    private float badgeTimer;
    private float badgeTime = 5f;
    private string badgeMsg = string.Empty;

    /// <summary>
    /// Half of this is the window radius around the centred rank, so 8 shows up to 9 rows (rank-4
    /// to rank+4).
    /// </summary>
    private	int	numRanksToShow = 8;
    private int numBadgesPerCol    = 10;

    private string APIID	 = "YOUR_API_KEY"; //fill in the API key from your Developer application
    private string CHGameID	 = "YOUR_GAME_ID"; //The game_id of your game

    public virtual void Start ()
    {
    }



    public virtual void Update()
    {

    }

    public virtual void LoginFail()
    {

        // Needs an AudioSource on the same GameObject.
        GetComponent<AudioSource>().PlayOneShot(curseSound);
        loginError = true;
    }

    public virtual void DisableMenu()
    {
        // Looks up the object named "Main Camera" on every call and does nothing if none exists;
        // the found object must carry a MenuBehaviour.
        MenuBehaviour script = null;
        GameObject cam = GameObject.Find("Main Camera");
        if (cam != null)
        {
            script = cam.GetComponent<MenuBehaviour>();
            script.DisableMenu();
        }
    }

    public virtual void EnableMenu()
    {
        MenuBehaviour script = null;
        GameObject cam = GameObject.Find("Main Camera");
        if (cam != null)
        {
            script = cam.GetComponent<MenuBehaviour>();
            script.EnableMenu();
        }
    }

    public virtual void LoginRestart()
    {
        DisableMenu();

        loginError = false;
    }

    public virtual void LoginDone()
    {
        EnableMenu();

        // Starts the welcome countdown and marks the player logged on, which _Achievement requires
        // before it records achievements.
        welcomeTimer = welcomeTime;
        loginError = false;
        loggedOn = true;
    }

    public virtual void OnGUI()
    {
        // The menu stays disabled while the leaderboard shows; otherwise every GUI event enables it.
        if (showLeaderBoard)
            DrawScores();
        else
            EnableMenu();
    }

    /// <summary>
    /// Any error element in the reply counts as a failed login and plays LoginFail, while a network
    /// error only logs and sets check false, with no sound.
    /// </summary>
    public virtual IEnumerator CheckPlayer(string name, string pass)
    {
        string url = "https://www.scoreoid.com/api/getPlayer";
        WWWForm form = new WWWForm();
        form.AddField("api_key", APIID);
        form.AddField("game_id", CHGameID);
        form.AddField("response", "xml");
        form.AddField("username", name);
        form.AddField("password", pass);

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("request completed!: " + www.text);
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // reply.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.text);
            XmlNodeList errorList = xmlDoc.GetElementsByTagName("error");
            if (errorList.Count > 0)
            {
                LoginFail();
                check = false;
            }
            else
                check = true;
        }
        else {
            Debug.Log("WWW Error: " + www.error);
            check = false;
        }
    }

    /// <summary>
    /// Same flow as CheckPlayer against createPlayer, with the outcome in checkNew.
    /// </summary>
    public virtual IEnumerator CheckNewPlayer(string name, string pass)
    {
        string url = "https://www.scoreoid.com/api/createPlayer";
        WWWForm form = new WWWForm();
        form.AddField("api_key", APIID);
        form.AddField("game_id", CHGameID);
        form.AddField("response", "xml");
        form.AddField("username", name);
        form.AddField("password", pass);

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("request completed!: " + www.text);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.text);
            XmlNodeList errorList = xmlDoc.GetElementsByTagName("error");
            if (errorList.Count > 0)
            {
                LoginFail();
                checkNew = false;
            }
            else
                checkNew = true;
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
            checkNew = false;
        }
    }



    /// <summary>
    /// First step of the two-step score fetch: learn how many best scores exist for diff, then
    /// chain GetScores with that count as its limit.
    /// </summary>
    public virtual IEnumerator GetNumScores(int diff)
    {

        string url = "https://www.scoreoid.com/api/countBestScores";
        WWWForm form = new WWWForm();
        form.AddField("api_key", APIID);
        form.AddField("game_id", CHGameID);
        form.AddField("response", "xml");
        // Local 0 to 2 becomes remote 1 to 3.
        form.AddField("difficulty", diff + 1);  //filters by a specific game difficulty

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("countBestScores request completed!: " + www.text);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(www.text);
            XmlNodeList scoreList = xmlDoc.GetElementsByTagName("scores");
            foreach(XmlNode scoreEntry in scoreList) {
                // Text is parsed as a float and truncated, e.g. "12" gives 12; if several scores
                // elements appear, the last wins, and a non-numeric text throws and ends the
                // coroutine with gotScores still true.
                var numScores = (int) float.Parse(scoreEntry.InnerText);
                rankCount[diff] = numScores;
            }

			// Started only after rankCount is stored, so GetScores sends the fresh count.
			StartCoroutine(GetScores(diff));
        }
        else
        {
            Debug.Log("countBestScores WWW Error: " + www.error);
            gotScores[diff] = false;
        }

    }

    /// <summary>
    /// On failure this only logs, and gotScores stays true, so the column stays empty until
    /// gotScores is cleared.
    /// </summary>
    public virtual IEnumerator GetScores(int diff)
    {

        string url = "https://www.scoreoid.com/api/getBestScores";
        WWWForm form = new WWWForm();
        form.AddField("api_key", APIID);
        form.AddField("game_id", CHGameID);
        form.AddField("response", "xml");
        form.AddField("difficulty", diff + 1);  //filters by a specific game difficulty
        form.AddField("order_by", "score"); //highest to lowest
        // Concatenation formats the boxed count, e.g. "0" when the count reply had no scores
        // element.
        form.AddField("limit", string.Empty + rankCount[diff]);

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("request completed!: " + www.text);
			scores = www.text;
            ReadScores(scores, diff);
        }
        else
            Debug.Log("WWW Error: " + www.error);
    }

    /// <summary>
    /// Reads the player's stored achievements, refreshes the cache, and if newAchievement is not
    /// yet listed, appends it and writes the whole list back through editPlayer, also setting
    /// badgeMsg and badgeTimer for a notice.
    /// </summary>
    public virtual IEnumerator SetPlayerAchievement(string newAchievement)
    {
        string url = "https://www.scoreoid.com/api/getPlayerField";
        WWWForm form = new WWWForm();
        form.AddField("api_key", APIID);
        form.AddField("game_id", CHGameID);
        form.AddField("response", "xml");
        form.AddField("username", username);
        form.AddField("field", "achievements");

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("request completed!: " + www.text);
            string data = www.text;
			ReadAchievements(username, data);

			// Save new achievements
			string oldAchievements = (string)achievementHash[username];
			// Membership is an exact match on whole comma-separated items; splitting an empty
			// string yields one empty item, so any non-empty name counts as new.
			if (System.Array.IndexOf(oldAchievements.Split(','), newAchievement) < 0) {
				
				badgeMsg = newAchievement;
				badgeTimer = badgeTime;
				string newAchievements;
				// Avoids a leading comma: empty plus "5x Streak" gives "5x Streak", while "Double
				// Hit" plus it gives "Double Hit,5x Streak".
				if (oldAchievements == string.Empty)
					newAchievements = newAchievement;
				else
					newAchievements = oldAchievements + "," + newAchievement;
				
				url = "https://www.scoreoid.com/api/editPlayer";
		        form = new WWWForm();
		        form.AddField("api_key", APIID);
		        form.AddField("game_id", CHGameID);
		        form.AddField("response", "xml");
		        form.AddField("username", username);
				// Sends passTemp as the password, so the write depends on that field holding the
				// player's password.
				form.AddField("password", passTemp);
		        form.AddField("achievements", newAchievements);

				WWW wwwsubmit = new WWW(url, form);
        		yield return wwwsubmit;

				if (wwwsubmit.error == null)
					Debug.Log("request completed!: " + wwwsubmit.text);
				else
					Debug.Log("WWW Error: " + wwwsubmit.error);
			}
        }
        else
            Debug.Log("WWW Error: " + www.error);
    }

	/// <summary>
	/// On a network error the cache entry is removed, so the next draw misses ContainsKey and
	/// starts the fetch again.
	/// </summary>
	public virtual IEnumerator GetPlayerAchievement(string name)
    {
        string url = "https://www.scoreoid.com/api/getPlayerField";
        WWWForm form = new WWWForm();
        form.AddField("api_key", APIID);
        form.AddField("game_id", CHGameID);
        form.AddField("response", "xml");
        form.AddField("username", name);
        form.AddField("field", "achievements");

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("request completed!: " + www.text);
            string data = www.text;
			ReadAchievements(name, data);
        }
        else {
            Debug.Log("WWW Error: " + www.error);
			achievementHash.Remove (name);
		}
    }

    

    /// <summary>
    /// Resets the entry to empty first, so a reply without an achievements element clears older
    /// data instead of leaving it; with several such elements the last wins.
    /// </summary>
    public virtual void ReadAchievements(string name, string data)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(data);
		XmlNodeList achieveList = xmlDoc.GetElementsByTagName("achievements");
		achievementHash[name] = string.Empty;
		foreach(XmlNode node in achieveList) {
			achievementHash[name] = node.InnerText;
		}

    }


    /// <summary>
    /// Each score element becomes Array(score, username), with the name taken from the parent
    /// element's attribute; server order is kept, and the list for diff is replaced whole, while
    /// any diff outside 0 to 2 drops the result.
    /// </summary>
    public virtual void ReadScores(string scoresTemp, int diff)
    {
        ArrayList scoreDict = new ArrayList();

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(scoresTemp);
        XmlNodeList scoreList = xmlDoc.GetElementsByTagName("score");
        foreach(XmlNode scoreEntry in scoreList) {
            var thisname = scoreEntry.ParentNode.Attributes["username"].Value;
            var thisscore = int.Parse(scoreEntry.Attributes["score"].Value);
            scoreDict.Add(new Array(thisscore, thisname));
        }

        switch(diff) {
            case 0: scoreDictEasy = scoreDict; break;
            case 1: scoreDictMedium = scoreDict; break;
            case 2: scoreDictHard = scoreDict; break;
            default: break;
        }

    }



    /// <summary>
    /// Draws the title, a scrollable window of rows centred on one rank with badges inside each
    /// name cell, and up/down buttons under the window; the name column takes 70% of boxWidth and
    /// the score 30%.
    /// </summary>
    public virtual void DisplayScores(string title, ArrayList scoreDict, int boxLeft, int boxTop, int boxWidth, int rowSize, int diff)
    {
        float percentName  = boxWidth * 0.7f;
        float percentScore = boxWidth - percentName;

        Rect rect = new Rect(boxLeft, boxTop, percentName + percentScore, rowSize);
        GUI.skin.label.normal.textColor = new Color(0.8f, 0.6f, 0.58f);
        GUI.Label(rect, title);

        GUI.skin.label.normal.textColor = new Color(1, 1, 1);

        var row = 1;

        if(scoreDict == null || scoreDict.Count == 0)
            return;

        int rank = 1;
        // Array entries are boxed, hence object.Equals; if the username is not found, rank stays
        // 1.
        if(object.Equals(rankScroll[diff], -1)) { //-1 is default
            foreach(Array checkLine in scoreDict) {
                if(object.Equals(checkLine[1], username)) {
                   rank = row;
                   break;
                }
                row++;
            }
        } else
            rank = (int)rankScroll[diff];

        // Clamp example with 20 scores: tooLow 5, tooHigh 16, so rank 2 becomes 5 (rows 1 to 9)
        // and rank 19 becomes 16 (rows 12 to 20).
        int tooLow = numRanksToShow / 2 + 1;
        int tooHigh = scoreDict.Count - numRanksToShow / 2;

        rank = Mathf.Min(rank, tooHigh);
        // Max runs last so tooLow wins on short lists: with 6 scores tooHigh is 2, rank ends at 5,
        // all 6 rows show and neither button appears.
        rank = Mathf.Max(rank, tooLow);

        var count = 0;
        row = 1;
        foreach(Array scoreLine in scoreDict) {
            count++;
            if(count < rank - numRanksToShow / 2 || count > rank + numRanksToShow / 2)
                continue;

            rect = new Rect(boxLeft, boxTop + rowSize * row, percentName, rowSize);
            string name = (string)scoreLine[1];
            // The skin switch persists past this method, so later GUI calls in the frame draw with
            // customSkin.
            GUI.skin = customSkin;
            if(name == username)
                GUI.skin.label.normal.textColor = new Color(1, 0.92f, 0.72f);
            else
                GUI.skin.label.normal.textColor = new Color(1, 1, 1);
            GUI.Label(rect, name);

            int score = (int)scoreLine[0];

            rect = new Rect(boxLeft + percentName, boxTop + rowSize * row , percentScore, rowSize);
            GUI.Label(rect, "" + score);

			// Badges alternate between the left edge (even i) and the right edge of the name cell
			// (odd i), stacked in columns of 5 sized rowSize/5; e.g. i=10 gives badgeNum 5, the
			// second column from the left, top slot.
			if (achievementHash.ContainsKey(name)) {
				string playerAchieve = (string)achievementHash[name];
				if(playerAchieve != string.Empty) {
					string[] badges = playerAchieve.Split(","[0]);
					int badgeCount = badges.Length;
					int badgesPerRow = 5;
					Rect achieveRect = new Rect();
					int badgeSize = rowSize / badgesPerRow;
					for (int i = 0; i < badgeCount; i++) {
						int badgeNum = i/2;
						int badgeShift = badgeNum - badgesPerRow * (badgeNum / badgesPerRow);
						if(i % 2 == 0) {
							achieveRect = new Rect(boxLeft + (badgeNum / badgesPerRow) * badgeSize, boxTop + rowSize * row + badgeShift * badgeSize, badgeSize, badgeSize);
						} else {
							achieveRect = new Rect(boxLeft + percentName - (1 +(badgeNum / badgesPerRow)) * badgeSize, boxTop + rowSize * row + badgeShift * badgeSize, badgeSize, badgeSize);
						}
						GUI.DrawTexture(achieveRect, achieveTex, ScaleMode.StretchToFill);
					}
				}
			} else {
				// The empty placeholder is stored before the fetch starts, so later GUI events do
				// not launch another request for the same name.
				achievementHash[name] = string.Empty;
				StartCoroutine(GetPlayerAchievement(name));
			}
            row++;
        }

        // A click stores an explicit rank, which pins the view from then on; the next draw clamps
        // it again.
        if(rank > tooLow) {
            Rect buttonRect = new Rect(boxLeft, boxTop + rowSize * (numRanksToShow + 2), (percentName + percentScore) * 0.5f, rowSize);
            if(GUI.Button(buttonRect, buttonUp))
                rankScroll[diff] = rank - 1;
        }

        if(rank < tooHigh) {
            Rect buttonRect = new Rect(boxLeft + (percentName + percentScore) * 0.5f, boxTop + rowSize * (numRanksToShow + 2), (percentName + percentScore) * 0.5f, rowSize);
            if(GUI.Button(buttonRect, buttonDown))
                rankScroll[diff] = rank + 1;
        }
    }


    /// <summary>
    /// Sizes everything from the screen, so the layout scales with resolution; the leaderboard view
    /// starts the three count fetches the first time it is drawn.
    /// </summary>
    public virtual void DrawScores()
    {
        int top = (int)(Screen.height * 0.07f);
        int left = (int)(Screen.width * 0.02f);
        int w = (int)(Screen.width * 0.25f);
        int h = (int)(Screen.height * 0.07f);

        Rect r = new Rect(left * 0.76f, top * 0.9f, w * 1.032f * 3, h * 11.2f);
        Rect b = new Rect(left * 0.9f, Screen.height * 0.85f, Screen.width * 0.35f, h * 1.5f);
        GUI.DrawTexture(r, loginTex, ScaleMode.StretchToFill);

        if(showAchievements) {
            if(GUI.Button(b, "Leaderboards"))
                showAchievements = false;
            if (achievementHash.ContainsKey(username))
				DisplayBadges(username, left, (int) (top+ h*0.5f),(int)(w * 1.5f), h);
			else {
				// Same placeholder pattern as in DisplayScores, preventing repeated fetches while
				// one is pending.
				achievementHash[username] = string.Empty;
				StartCoroutine(GetPlayerAchievement(username));
			}
        } else {
            if(GUI.Button(b, "Achievements"))
                showAchievements = true;

            if(!gotScores[0]) {
                // The flag is set before StartCoroutine so the many GUI events per frame don't
                // start duplicate requests.
                gotScores[0] = true;
                StartCoroutine(GetNumScores(0));
            }

            if(!gotScores[1]) {
                gotScores[1] = true;
                StartCoroutine(GetNumScores(1));
            }

            if(!gotScores[2]) {
                gotScores[2] = true;
                StartCoroutine(GetNumScores(2));
            }

            DisplayScores("Easy", scoreDictEasy, left, top, w, h, 0);
            DisplayScores("Medium", scoreDictMedium, (int)(left + w*1.03f), top, w, h, 1);
            DisplayScores("Hard", scoreDictHard, (int)(left + w*1.03f*2), top, w, h, 2);
        }
    }

    /// <summary>
    /// Every badgeList entry gets a label, and an icon only when the player's list holds that exact
    /// name; the icon is height wide, since width - nameSize equals height.
    /// </summary>
    public virtual void DisplayBadges(string playerName, int left, int top, int width, int height)
    {
		int nameSize = width - height;
		string playerAchieve = (string)achievementHash[playerName];
		Rect rect = new Rect();
		for(int i = 0; i < badgeList.Length; i++) {
			var badge = badgeList[i];
			
			if (System.Array.IndexOf(playerAchieve.Split(','), badge) >= 0) {
				rect = new Rect(left, top + (i%numBadgesPerCol) * height, width - nameSize, height);
				GUI.DrawTexture(rect, achieveTexLg, ScaleMode.StretchToFill);
			}
			
			Rect nameRect = new Rect(left + width - nameSize, top + (i%numBadgesPerCol) * height, nameSize, height);
			GUI.Label(nameRect, "" + badge);
			
			// After every 10th entry the next column begins, shifted right by 1.02 times width.
			if(i % numBadgesPerCol == numBadgesPerCol - 1)
                left = (int)(left + width * 1.02f);
		}
    }

	/// <summary>
	/// difficulty is sent exactly as given, so callers pass it 1-based; leaderboardID is only
	/// logged.
	/// </summary>
	public virtual IEnumerator ReportScore(object score, object difficulty, object leaderboardID)
    {
        Debug.Log("Reporting "+username+"'s score "+score+" on leaderboard "+leaderboardID+" at difficulty "+difficulty);
		string url = "https://www.scoreoid.com/api/createScore";
        WWWForm form = new WWWForm();
        form.AddField("api_key", APIID);
        form.AddField("game_id", CHGameID);
        form.AddField("response", "xml");
        form.AddField("username", username);
        form.AddField("score", "" + score);
        form.AddField("difficulty", "" + difficulty);

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
            Debug.Log("Score reported to Scoreoid!: " + www.text);
        else
            Debug.Log("WWW Error: " + www.error);
    }

	public virtual void _ReportScores(MessageReportScores msg)
    {
        var location = msg.location;
        var difficulty = msg.difficulty;
        var score = msg.score;
		// Adds 1 so the reported difficulty matches the 1-based values GetNumScores and GetScores
		// query.
		StartCoroutine(ReportScore(score, difficulty + 1, location));
    }

    public virtual void _ShowLeaderBoards(MessageShowLeaderBoards msg)
    {
        // Keeps the menu disabled while OnGUI draws the scores instead of re-enabling it.
        DisableMenu();
        showLeaderBoard = true;
    }

    public virtual void _HideLeaderBoards(MessageHideLeaderBoards msg)
    {
        showLeaderBoard = false;
        EnableMenu();
    }

    public virtual void _Achievement(MessageAchievement msg)
    {
		// Ignored until LoginDone has set loggedOn.
		if (loggedOn)
        	StartCoroutine(SetPlayerAchievement((string)msg.name));
    }

}
