/*
 * Spawns flying targets from two launch points and runs the pull button, timed power-ups and a
 * collectible display around them. Messages from the shared Messenger set the game mode, the
 * difficulty and what the next pull does. A pull press, a tower countdown in Update or the
 * _ArcadeLaunch coroutine then calls launchSkeet. launchSkeet picks a prefab through GetSpecial
 * and SetSpecialPrefab, adds SkeetDown and Proj, and pushes the body along a randomly spread
 * direction. _SetSpecial starts countdowns that Update drains each frame and draws as four UI
 * bars, while UniqueDown counts collectible hits in PlayerPrefs and shows the matching set for
 * five seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SRandom = UnityEngine.Random;

[System.Serializable]
public class SkeetShot : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance. Update sets it true only while no pull has been used since the
	/// last _PullReady, and pullPressed ignores presses while it is false.
	/// </summary>
	[System.NonSerialized]
	public static bool pullReady;
	public Camera cam;
	public Texture projTex;
	public Transform prefabSkeetEasy;
	public Transform prefabSkeetMedium;
	public Transform prefabSkeetHard;
	public Transform bubblePrefab;
	public Transform duckPrefab;
	public Transform slowTimePrefab;
	public Transform prefabHealth;
	public Transform prefabBomb;
	public GameObject uniquePanel;
	public Transform[] uniqueArray;
	[System.NonSerialized]
	public static int uniqueSetSize = 3;
	[System.NonSerialized]
	public static object uniqueTotal;
	private int uniqueIndex;
	private bool uniquePanelRunning;
	private Coroutine closingUniquePanel;
	private Transform[] uniqueItems;
	public AudioClip uniqueHitSound;

	public GameObject canvas;
	private GameObject rapidBar;
	private GameObject slowBar;
	private GameObject scatterBar;
	private GameObject specialBar;
	private float barWidth;
	private float barHeight;

	/// <summary>
	/// GetSpecial treats these as cumulative bands on one roll. With the default values, the bands
	/// it uses add up to 0.71, so 29% of rolls give no special.
	/// </summary>
	public float specialChanceUnique = 0.01f;
	public float specialChanceDuck = 0.1f;
	public float specialChanceRapidFire = 0.1f;
	public float specialChanceSlowTime = 0.1f;
	public float specialChanceHealthDown = 0.3f;
	public float specialChanceScatter = 0.1f;
	public float specialChanceBomb = 0.1f;
	public AudioClip specialActivated;
	/// <summary>
	/// A one-shot override for the next arcade launch, set by _SetNextSpecial. launchSkeet clears
	/// it as soon as it reads it, and zero means roll normally.
	/// </summary>
	private int nextSpecial;
	[System.NonSerialized]
	public static float slowTimeVal = 0.5f;

	/// <summary>
	/// Maps special codes 0 to 10 to names for logging, and any other code gives null.
	/// </summary>
	public virtual string SpecialToString(int spec)
	{
		switch (spec)
		{
			case 0:     return "None";
			case 1:     return "Bubble";
			case 2:     return "UniqueItem";
			case 3:     return "Duck";
			case 4:     return "DuckStart";
			case 5:     return "Rapid";
			case 6:     return "SlowTime";
			case 7:     return "HealthUp";
			case 8:     return "HealthDown";
			case 9:     return "Scatter";
			case 10:    return "Bomb";
		}
		return null;}

	public float pullSpeed = 0;
	public float delayForTower1 = 0;
	public float delayForTowerEasy = 0;
	public float delayForTowerMedium = 0;
	public float delayForTowerHard = 0;
	public Vector3 pullDir = Vector3.zero;
	public Vector3 pullDir2 = Vector3.zero;
	public Vector3 pullDirSkill1 = Vector3.zero;
	public Vector3 pullDirSkill2 = Vector3.zero;
	public Vector3 skeetStart = Vector3.zero;
	public Vector3 skeetStart2 = Vector3.zero;
	public float skeetSpread = 0;
	public float skeetSpreadSkill = 0;
	public bool shouldBothTowersLaunch = true;
	public bool autoTower1;
	public bool autoTower2 = true;
	public int launchPosNumber = 0;
	public float flightTime = 0;
	/// <summary>
	/// Returns a unit direction inside a cone of 'angle' degrees around the rotation's forward
	/// axis. The tilt is drawn evenly in degrees and the azimuth from a normalized random 2D point,
	/// so sin and cos keep the length at 1. With angle 10 the result is at most 10 degrees off
	/// forward, and points cluster toward the axis.
	/// </summary>
	public virtual Vector3 GetPointOnUnitSphereCap(Quaternion targetDirection, float angle)
	{
		var angleInRad = SRandom.Range(0.0f, angle) * Mathf.Deg2Rad;
		var pointOnCircle = (SRandom.insideUnitCircle.normalized) * Mathf.Sin(angleInRad);
		var localDirection = new Vector3(pointOnCircle.x, pointOnCircle.y, Mathf.Cos(angleInRad));
		return targetDirection * localDirection;
	
	}

	/// <summary>
	/// Counts pulls since _PullReady last reset it. While it is above zero, the button is withheld
	/// and the idle timer stops.
	/// </summary>
	public float pullCounter;
	/// <summary>
	/// pullPressed turns this into arcade gaps of arcadeDelay * (2 + tower delay).
	/// </summary>
	private float arcadeDelay = 0.5f;
	private float arcadeMajorDelay = 2.0f;
	public int numBursts = 125;
	public int numSkeetsInBurst = 8;
	public int arcadePos = 4;
	public AudioClip pullSound;

	/// <summary>
	/// Sent out through MessageSetPosition. launchSkeet and _UpdatePosition step it up, and
	/// _ReturnToStartPosition resets it.
	/// </summary>
	private int currentPos = 1;
	private int startPos = 1;
	public bool rapidMode;

	/// <summary>
	/// Finds the UI objects before this object's Start and Update, because UpdatePowerBars reads
	/// them every frame.
	/// </summary>
	public virtual void Awake()
	{
		GetGUIComponents();

	}

	private int skillWaves;
	private Proj projScript;
	private Split splitScript;
	private Transform prefabSkeetToUse;
	private float delayForTowerToUse;
	private int ind;
	private float tower1Counter;
	private float tower2Counter;
	private int launchCounter;
	/// <summary>
	/// Chooses the action of pullPressed, from 0 to 7, as delivered by _PullReady.
	/// </summary>
	private int pullDetails;
	private int gameMode;
	private int difficulty;
	/// <summary>
	/// Subscribes to the ten message names that the underscore handlers serve. It uses the medium
	/// prefab and delay until _DifficultyLevel arrives.
	/// </summary>
	public virtual void Start()
	{
		pullReady = false;
		buttonTimer = buttonTime;
		Messenger.instance.Listen("difficultyLevel", this);
		Messenger.instance.Listen("pullReady", this);
		Messenger.instance.Listen("updatePosition", this);
		Messenger.instance.Listen("returnToStartPosition", this);
		Messenger.instance.Listen("gameMode", this);
		Messenger.instance.Listen("arcadeLaunch", this);
		Messenger.instance.Listen("setSpecial", this);
		Messenger.instance.Listen("setNextSpecial", this);
		Messenger.instance.Listen("blackOutScene", this);
		Messenger.instance.Listen("blackOutHalfway", this);
		prefabSkeetToUse = prefabSkeetMedium;
		delayForTowerToUse = delayForTowerMedium;
		ind = 0;
		launchCounter = 0;
		// With an automatic first tower, the first target leaves at once and Update relaunches
		// every delayForTower1 seconds.
		if (autoTower1)
		{
			launchSkeet(1, 0.0f);
			tower1Counter = delayForTower1;
		}

		// These values scale with the screen. At 1920 by 1080, bWidth is about 300 pixels and
		// buttonRect starts 669.6 pixels down.
		barOffset = Screen.height * 0.03f;
		barStep = Screen.width * 0.01f;
		barPos = Screen.width * 0.2f;
		barThickness = Screen.height * 0.02f;
		bWidth = Screen.width * 0.156f;
		buttonRect = new Rect(Screen.width * 0.02f, Screen.height * 0.62f, bWidth, bWidth);
		buttonNumRect = new Rect(Screen.width * 0.03f + bWidth * 0.7f, Screen.height * 0.62f + bWidth * 0.75f, bWidth * 0.23f, bWidth * 0.23f);
		collectionNumRect = new Rect(Screen.width * 0.03f + bWidth * 0.752f, Screen.height * 0.62f + bWidth * 0.05f, bWidth * 0.25f, bWidth * 0.25f);
		// Holds the display copies made by UniqueDown, one slot per item in a set, so the next
		// call can destroy them.
		uniqueItems = new Transform[uniqueSetSize];
		uniqueTotal = uniqueArray.Length;
	}

	private float defaultSpecialTime = 10.0f;
	private float slowDuration = 6;
	private float specialTime;
	private float rapidTime;
	private float slowTime;
	private float scatterTime;
	/// <summary>
	/// Multiplies every arcade wait. Rapid fire sets it to 0.4, so a 1.5 second gap becomes 0.6
	/// seconds.
	/// </summary>
	private float specialDelay = 1.0f;

	/// <summary>
	/// The button starts to blink after this many seconds without a pull, and flashTime is the
	/// length of each on or off phase.
	/// </summary>
	private float inactiveWaitTime = 10;
	private float inactiveCounter = 10;
	private float flashTime = 0.2f;
	private float flashCounter = 0.2f;
	private bool launchFlashOn;


	private bool arcadeRoundComplete;

	private int bombsEarned;
	/// <summary>
	/// Fraction toward the next bomb, raised by bombIncrement for each bubble special.
	/// </summary>
	private float bombCount;
	private float bombIncrement = 0.2f;
	private int totalBombsEarned;

	[System.NonSerialized]
	public static bool slowTimeMode;

	/// <summary>
	/// GameObject.Find returns only active objects, so bars that are inactive at this point stay
	/// null. The size of RapidBar is reused for all four bars.
	/// </summary>
	public virtual void GetGUIComponents()
	{
		canvas = GameObject.Find("InGameCanvas");
		rapidBar = GameObject.Find("RapidBar");
		slowBar = GameObject.Find("SlowBar");
		scatterBar = GameObject.Find("ScatterBar");
		specialBar = GameObject.Find("SpecialBar");
		if (rapidBar)
		{
			barWidth = rapidBar.GetComponent<RectTransform>().rect.width;
			barHeight = rapidBar.GetComponent<RectTransform>().rect.height;
		}
		skeetLaunchButton = GameObject.Find("ButtonPull");
	}

	private float barOffset;
	private float barStep;
	private float barPos;
	private float barThickness;
	private float bWidth;

	[System.NonSerialized]
	public static Rect buttonRect;
	private Rect buttonNumRect;
	private Rect collectionNumRect;

	public GameObject skeetLaunchButton;
	public float buttonTimer;
	private float buttonTime = 0.3f;
	public virtual void Update()
	{
		// This counts down per frame, not per second, so the 0.3 debounce lasts about 31 frames at
		// any frame rate.
		buttonTimer -= 0.01f;
		if (pullReady)
		{
			if (Input.GetKeyDown(KeyCode.Z) || Input.GetButtonDown("Submit"))
			{
				// A press counts only after the debounce and while the button is active.
				// Deactivating the button here blocks a repeat press.
				if (
					buttonTimer < 0
					&& skeetLaunchButton.activeSelf)
				{

					buttonTimer = buttonTime;
					skeetLaunchButton.SetActive(false);

					pullPressed();
				}
			}
		}
		// When a countdown passes below zero, it is clamped to 0 and its effect ends. The duck
		// special clears currentSpecial this way.
		if (specialTime > 0) specialTime -= Time.deltaTime;
		else
			if (specialTime < 0) { currentSpecial = 0; specialTime = 0; }
		// Time.deltaTime is scaled by Time.timeScale, so at slowTimeVal 0.5 the 6 seconds of
		// slowTime last about 12 real seconds.
		if (slowTime > 0)
		{
			slowTimeMode = true;
			slowTime -= Time.deltaTime;
		}
		else
			if (slowTime < 0)
			{
				slowTimeMode = false;
				slowTime = 0;
				Time.timeScale = 1.0f;
			}
		if (rapidTime > 0) rapidTime -= Time.deltaTime;
		else
			if (rapidTime < 0) { rapidTime = 0; specialDelay = 1.0f; rapidMode = false; }
		if (scatterTime > 0) scatterTime -= Time.deltaTime;
		else
			if (scatterTime < 0) scatterTime = 0;
		// The first tower's countdown only advances on frames when tower2Counter is not running.
		if (tower2Counter > 0)
		{
			tower2Counter -= Time.deltaTime;
			if (tower2Counter <= 0) { launchSkeet(2, 0.0f); }
		}
		else
			if (!autoTower1 && tower1Counter > 0)
		{
			tower1Counter -= Time.deltaTime;
			if (tower1Counter <= 0)
			{
				launchSkeet(1, 0.0f);
			}
		}
		// The idle timer runs only while a pull is available and unused. pullPressed refills it.
		if (!autoTower1)
		{
			if (pullCounter <= 0 && inactiveCounter > 0)
			{ inactiveCounter -= Time.deltaTime; }
		}
		// After 10 idle seconds, launchFlashOn flips every 0.2 seconds, and the block below turns
		// that into the button's alpha.
		if (inactiveCounter <= 0)
		{
			if (flashCounter > 0) { flashCounter -= Time.deltaTime; }
			else
			{
				flashCounter = flashTime;
				launchFlashOn = !launchFlashOn;
			}
		}
		if (autoTower1)
		{
			if (tower1Counter <= 0)
			{
				tower1Counter = delayForTower1;
				launchSkeet(1, 0.0f);
			}
			else
			{
				tower1Counter -= Time.deltaTime;
			}
		}

		// The button is offered only while a pull is available. If the earlier lookup failed, it
		// is retried here.
		if (!autoTower1 && pullCounter <= 0)
		{
			if (skeetLaunchButton == null) GetGUIComponents();
			else
			{
				pullReady = true;
				skeetLaunchButton.GetComponent<Image>().enabled = true;
			}
			if (inactiveCounter <= 0)
			{
				float alpha = launchFlashOn ? 1.0f : 0.0f;
				var color = skeetLaunchButton.GetComponent<Image>().color;
				color.a = alpha;
				skeetLaunchButton.GetComponent<Image>().color = color;

			}
		}
		else
		{
			pullReady = false;
		}

		// Scattershot widens Shotgun's spread by half again while scatterTime runs.
		if (scatterTime > 0) Shotgun.scatterAmount = 1.5f;
		else Shotgun.scatterAmount = 1.0f;

		UpdatePowerBars();
	}

	/// <summary>
	/// Codes 0 and 1 launch from one tower. Codes 2 and 3 launch one tower now and arm the other
	/// tower's countdown for Update. Codes 4 to 7 send arcade patterns 0 to 3. With a tower delay
	/// of 1, patterns 0 to 2 get gaps of 0.5 * (2 + 1) = 1.5 seconds, while pattern 7 uses 0.2. Any
	/// other code launches nothing but still uses up the pull.
	/// </summary>
	public virtual void pullPressed()
	{
		TurnManager.skillPaused = false;
		if (SkeetShot.pullReady)
		{
			new MessagePullButtonPressed();
			if (pullDetails == 0)
			{
				launchSkeet(1, 0.0f);
			}
			else if (pullDetails == 1)
			{
				launchSkeet(2, 0.0f);
			}
			else if (pullDetails == 2)
			{
				launchSkeet(1, 0.0f);
				tower2Counter = delayForTowerToUse;
			}
			else if (pullDetails == 3)
			{
				launchSkeet(2, 0.0f);
				tower1Counter = delayForTowerToUse;
			}
			else if (pullDetails == 4)
			{
				arcadeRoundComplete = false;
				new MessageArcadeLaunch(0, arcadeDelay * (2 + delayForTowerToUse), skillWaves);
			}
			else if (pullDetails == 5)
			{
				arcadeRoundComplete = false;
				new MessageArcadeLaunch(1, arcadeDelay * (2 + delayForTowerToUse), skillWaves);
			}
			else if (pullDetails == 6)
			{
				arcadeRoundComplete = false;
				new MessageArcadeLaunch(2, arcadeDelay * (2 + delayForTowerToUse), skillWaves);
			}
			else if (pullDetails == 7)
			{
				arcadeRoundComplete = false;
				new MessageArcadeLaunch(3, 0.2f, skillWaves);

			}
			// A pullCounter above zero makes Update clear pullReady, so only one pull is taken per
			// _PullReady.
			pullCounter += 1;
			inactiveCounter = inactiveWaitTime;
			// The idle flash may have left the button hidden; it shows fully again until the next idle.
			Color shown = skeetLaunchButton.GetComponent<Image>().color;
			shown.a = 1.0f;
			skeetLaunchButton.GetComponent<Image>().color = shown;
		}
	}

	/// <summary>
	/// Each width is the remaining time as a share of the full duration. For example, 5 of 10 rapid
	/// seconds draws half of barWidth, and a zero timer draws an empty bar.
	/// </summary>
	public virtual void UpdatePowerBars()
	{
		slowBar.GetComponent<RectTransform>().sizeDelta = new Vector2(barWidth * slowTime / slowDuration, barHeight);
		rapidBar.GetComponent<RectTransform>().sizeDelta = new Vector2(barWidth * rapidTime / defaultSpecialTime, barHeight);
		specialBar.GetComponent<RectTransform>().sizeDelta = new Vector2(barWidth * specialTime / defaultSpecialTime, barHeight);
		scatterBar.GetComponent<RectTransform>().sizeDelta = new Vector2(barWidth * scatterTime / defaultSpecialTime, barHeight);
	}

	public virtual void _BlackOutHalfway(MessageBlackOutHalfway msg)
	{
		// Marks the round finished so any running burst coroutine ends at its next launch.
		arcadeRoundComplete = true;
		// Special 0 ends every timed effect through _SetSpecial. SetSpecialPrefab then picks the
		// prefab for currentSpecial, which is the plain difficulty target once currentSpecial is
		// 0.
		new MessageSetSpecial(0);
		SetSpecialPrefab(currentSpecial);
	}

	public virtual void _BlackOutScene(MessageBlackOutScene msg)
	{
		arcadeRoundComplete = true;
	}
	/// <summary>
	/// Pattern 1 fires a burst from tower 1, then a burst from tower 2. Pattern 0 alternates towers
	/// shot by shot. Pattern 2 fires quick pairs a quarter-gap apart. Pattern 3 fires waves/2
	/// alternating pairs once. Every wait is multiplied by specialDelay, so rapid fire speeds up a
	/// running pattern from its next wait.
	/// </summary>
	public virtual IEnumerator _ArcadeLaunch(MessageArcadeLaunch msg)
	{
		int i;
		int j;
		switch (msg.type)
		{
			case 1:
				// This gives up to numBursts * numSkeetsInBurst * 2 launches, which is 2000 with
				// the defaults.
				for (i = 0; i < numBursts; ++i)
				{
					for (j = 0; j < numSkeetsInBurst; ++j)
					{
						// arcadeRoundComplete is checked before each launch because the loop
						// cannot be stopped from outside once started; a finished round ends it.
						if (arcadeRoundComplete) yield break;
						launchSkeet(1, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(msg.delay * specialDelay);
					}
					for (j = 0; j < numSkeetsInBurst; ++j)
					{
						if (arcadeRoundComplete) yield break;
						launchSkeet(2, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(msg.delay * specialDelay);
					}
					yield return new WaitForSeconds(msg.delay * specialDelay * 0.5f);
				}
				break;
			case 0:
				for (i = 0; i < numBursts; ++i)
				{
					for (j = 0; j < numSkeetsInBurst; ++j)
					{
						if (arcadeRoundComplete) yield break;
						launchSkeet(1, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(msg.delay * specialDelay);
						if (arcadeRoundComplete) yield break;
						launchSkeet(2, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(msg.delay * specialDelay);
					}
				}
				break;
			case 2:
				for (i = 0; i < numBursts; ++i)
				{
					for (j = 0; j < numSkeetsInBurst; ++j)
					{
						if (arcadeRoundComplete) yield break;
						launchSkeet(1, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(0.25f * msg.delay * specialDelay);
						if (arcadeRoundComplete) yield break;
						launchSkeet(2, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(msg.delay * specialDelay);
					}
					yield return new WaitForSeconds(0.3f * msg.delay * specialDelay);
					for (j = 0; j < numSkeetsInBurst; ++j)
					{
						if (arcadeRoundComplete) yield break;
						launchSkeet(2, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(0.25f * msg.delay * specialDelay);
						if (arcadeRoundComplete) yield break;
						launchSkeet(1, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(msg.delay * specialDelay);
					}
				}
				break;
			case 3:
				for (i = 0; i < 1; ++i)
				{
					// This uses integer division, so 5 waves give 2 pairs and 1 wave gives none.
					for (j = 0; j < msg.waves / 2; ++j)
					{
						if (arcadeRoundComplete) yield break;
						launchSkeet(1, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(msg.delay * specialDelay);
						if (arcadeRoundComplete) yield break;
						launchSkeet(2, j * msg.delay * specialDelay);
						yield return new WaitForSeconds(msg.delay * specialDelay);
					}
				}
				break;
		}
	}


	/// <summary>
	/// Tower choice comes from the parity of launchCounter, which this method does not advance, so
	/// repeated bombs leave from the same tower.
	/// </summary>
	public virtual void launchBomb()
	{
		Transform projInstance = Instantiate(prefabBomb, skeetStart, Quaternion.identity);
		new MessageLaunchedSkeet();
		projScript = projInstance.gameObject.AddComponent<Proj>();
		if (projTex) projScript.tex = projTex;
		if (cam) projScript.cam = cam;
		Vector3 dir = new Vector3();
		switch (launchCounter % 2)
		{
			case 0:
				projInstance.position = skeetStart;
				dir = pullDir;
				// Tower 1 sounds on the right and tower 2 on the left.
				GetComponent<AudioSource>().panStereo = 1;
				break;
			case 1:
				projInstance.position = skeetStart2;
				dir = pullDir2;
				GetComponent<AudioSource>().panStereo = -1;
				break;
		}
		projInstance.LookAt(projInstance.position + dir);
		dir = GetPointOnUnitSphereCap(projInstance.rotation, skeetSpread);
		projInstance.GetComponent<Rigidbody>().AddForce(dir * pullSpeed);
		GetComponent<AudioSource>().PlayOneShot(pullSound);

	}
	/// <summary>
	/// Walks the bands in order. With the defaults, a roll of 0.25 passes 0.01, 0.11 and 0.21 and
	/// lands under 0.31, giving SlowTime.
	/// </summary>
	public virtual SpecialType GetSpecial()
	{
		float val = SRandom.Range(0.0f, 1.0f);
		SpecialType returnVal = 0;

		if (val < specialChanceUnique) returnVal = SpecialType.Unique;
		else if (val < specialChanceUnique + specialChanceDuck) returnVal = SpecialType.DuckStart;
		else if (val < specialChanceUnique + specialChanceDuck + specialChanceRapidFire) returnVal = SpecialType.Rapid;
		else if (val < specialChanceUnique + specialChanceDuck + specialChanceRapidFire + specialChanceSlowTime) returnVal = SpecialType.SlowTime;
		else if (val < specialChanceUnique + specialChanceDuck + specialChanceRapidFire + specialChanceSlowTime + specialChanceHealthDown) returnVal = SpecialType.HealthDown;
		else if (val < specialChanceUnique + specialChanceDuck + specialChanceRapidFire + specialChanceSlowTime + specialChanceHealthDown + specialChanceScatter) returnVal = SpecialType.Scatter;
		else returnVal = SpecialType.None;

		return returnVal;
	}
	private int currentSpecial = 0;
	/// <summary>
	/// In arcade mode (1), this decides a special, sets the prefab, tags SkeetDown and tints the
	/// target. Other modes use the prefab last set. The body is aimed along the tower's direction,
	/// tilted within the spread cone and pushed with pullSpeed.
	/// </summary>
	public virtual void launchSkeet(int towerID, float delay)
	{
		// With launchPosNumber 3, the fourth launch first moves to currentPos + 1 and restarts the
		// count.
		if (gameMode == 0 && launchCounter >= launchPosNumber)
		{
			currentPos++;
			new MessageSetPosition(currentPos);
			launchCounter = 0;
		}

		Transform skeetInstance = null;
		SkeetDown skeetScript = null;
		bool isSkeet = false;
		if (gameMode == 1)
		{
			Component[] childRendererArray = null;
			bool isSlowtimeBubble = false;
			// A queued special takes the place of the roll and is used up even if it is swapped
			// out below.
			int currentSpec = nextSpecial;
			nextSpecial = 0;
			if (currentSpec == 0) currentSpec = (int)GetSpecial();
			print("Launch special type: " + SpecialToString(currentSpec) + ", current special: " + SpecialToString(currentSpecial));
			// While a duck special runs, a rolled rapid fire or scatter becomes the running
			// special instead.
			if (specialTime > 0)
			{
				if (currentSpec == 5 || currentSpec == 9) currentSpec = currentSpecial;
			}
			switch (currentSpec)
			{
				case 7:
				isSkeet = SetSpecialPrefab(7);
				break;
				case 2:
				print("Trying to create a Unique Coroutine: " + uniquePanelRunning);
				// The code picks a set, then a slot in it. With 9 items in sets of 3, set 2 and
				// slot 1 give uniqueIndex 7. While the panel is showing, the running special
				// launches instead.
				if (!uniquePanelRunning)
				{
					int uniqueSets = uniqueArray.Length / uniqueSetSize;
					int set = SRandom.Range(0, uniqueSets);
					int offset = SRandom.Range(0, uniqueSetSize);
					uniqueIndex = set * uniqueSetSize + offset;
					isSkeet = SetSpecialPrefab(2);
				}
				else
				{
					isSkeet = SetSpecialPrefab(currentSpecial);
					currentSpec = currentSpecial;
				}


				break;
				case 6:
				// The slow-time pickup is offered only while slow motion is off.
				if (slowTime <= 0)
				{
					isSkeet = SetSpecialPrefab(6);
					isSlowtimeBubble = true;
				}
				else
				{
					isSkeet = SetSpecialPrefab(currentSpecial);
					currentSpec = currentSpecial;
				}
				break;
				// Rapid fire and scatter keep the running special's prefab. Only the tint below
				// marks them, and only when their effect is not already running.
				case 5:
				if (rapidMode == true)
					currentSpec = currentSpecial;

				isSkeet = SetSpecialPrefab(currentSpecial);
				break;
				case 9:
				if (scatterTime > 0)
					currentSpec = currentSpecial;

				isSkeet = SetSpecialPrefab(currentSpecial);
				break;
				case 8:
				isSkeet = SetSpecialPrefab(8);
				break;
				default:
				isSkeet = SetSpecialPrefab(currentSpecial);
				break;
			}

			skeetInstance = Instantiate(prefabSkeetToUse, skeetStart, Quaternion.identity);
			skeetScript = skeetInstance.gameObject.AddComponent<SkeetDown>();
			// SetSpecialPrefab returns true for special prefabs, so SkeetDown.isSkeet ends up true
			// only for plain targets.
			skeetScript.isSkeet = !isSkeet;
			skeetScript.specialFlag = currentSpecial;




			// Renderer.material gives this target its own material copy, so the tint does not
			// reach other targets.
			switch (currentSpec)
			{
				case 7:
				skeetScript.specialFlag = currentSpec;
				childRendererArray = skeetInstance.GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer childRenderer in childRendererArray)
				{
					childRenderer.material.color = new Color(1.0f, 0.2f, 0.2f, 1);
					childRenderer.material.SetColor("_EmissionColor", new Color(0.5f, 0, 0, 1));
				}
				break;
				case 2:
				skeetScript.specialFlag = 2;
				skeetScript.uniqueFlag = uniqueIndex;
				break;
				case 3:
				skeetScript.specialFlag = 3;
				break;
				case 4:
				childRendererArray = skeetInstance.GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer childRenderer in childRendererArray)
				{
					childRenderer.material.color = new Color(0.7f, 0.7f, 0.1f, 1);
				}
				skeetScript.specialFlag = 4;
				break;
				case 5:
				childRendererArray = skeetInstance.GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer childRenderer in childRendererArray)
				{
					childRenderer.material.color = new Color(0.1f, 0.8f, 0.1f, 1);
				}
				skeetScript.specialFlag = 5;
				break;
				case 6:
				skeetScript.specialFlag = 6;
				break;
				case 8:
				childRendererArray = skeetInstance.GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer childRenderer in childRendererArray)
				{
					childRenderer.material.color = new Color(0.1f, 0.1f, 0.1f, 1);
					childRenderer.material.SetColor("_EmissionColor", new Color(0.1f, 0.1f, 0.1f, 1));
				}
				skeetScript.specialFlag = 8;
				break;
				case 9:
				print("Scatter coloring");

				childRendererArray = skeetInstance.GetComponentsInChildren(typeof(Renderer));
				foreach (Renderer childRenderer in childRendererArray)
				{
					childRenderer.material.color = new Color(0.625f, 0.125f, 0.9375f);
				}
				skeetScript.specialFlag = 9;
				break;
			}
			currentSpec = 0;
		}
		else
		{
			skeetInstance = Instantiate(prefabSkeetToUse, skeetStart, Quaternion.identity);
			skeetScript = skeetInstance.gameObject.AddComponent<SkeetDown>();
		}

		new MessageLaunchedSkeet();
		projScript = skeetInstance.gameObject.AddComponent<Proj>();
		if (projTex) projScript.tex = projTex;
		if (cam) projScript.cam = cam;
		Vector3 dir = new Vector3();
		if (towerID == 1)
		{
			skeetInstance.position = skeetStart;
			// Tower defense (mode 2) uses its own aim directions and spread.
			if (gameMode == 2) dir = pullDirSkill1;
			else dir = pullDir;
			GetComponent<AudioSource>().panStereo = 1;
		}
		else if (towerID == 2)
		{
			skeetInstance.position = skeetStart2;
			if (gameMode == 2) dir = pullDirSkill2;
			else dir = pullDir2;
			GetComponent<AudioSource>().panStereo = -1;
		}
		print("Launching with skeetSpread:" + skeetSpread + ", dir: " + dir);
		// LookAt makes the tower direction the forward axis, which the cone sampling then tilts.
		skeetInstance.LookAt(skeetInstance.position + dir);
		if (gameMode == 2)
			dir = GetPointOnUnitSphereCap(skeetInstance.rotation, skeetSpreadSkill);
		else
			dir = GetPointOnUnitSphereCap(skeetInstance.rotation, skeetSpread);
		print("Launching with skeetSpread:" + skeetSpread + ", spread dir: " + dir);
		skeetInstance.GetComponent<Rigidbody>().AddForce(dir * pullSpeed);

		// Spin goes on plain targets, and on every target outside arcade mode, where isSkeet stays
		// false.
		if (!isSkeet)
		{
			float torqueScale = 3.0f;
			skeetInstance.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0, torqueScale, 0), ForceMode.Impulse);
		}
		launchCounter++;
		if (towerID == 1 || towerID == 2)
			GetComponent<AudioSource>().PlayOneShot(pullSound);
	}
	/// <summary>
	/// int.Parse throws on text that is not a whole number, which leaves startPos unchanged.
	/// </summary>
	public virtual void SetStartPos(string pos)
	{
		print("Setting start position: " + pos);
		startPos = int.Parse(pos);
	}

	/// <summary>
	/// Returns true when it chose a special prefab. Codes it does not list fall to the difficulty
	/// prefab, and a difficulty outside 0 to 2 keeps the old prefab and returns true.
	/// </summary>
	public virtual bool SetSpecialPrefab(int spec)
	{
		bool isSkeet = true;
		SkeetDown skeetScript = null;
		print("Setting prefab to: " + SpecialToString(spec));
		switch (spec)
		{
			case 2:
			prefabSkeetToUse = uniqueArray[uniqueIndex];
			break;
			case 1:
			prefabSkeetToUse = bubblePrefab;
			break;
			case 3:
			prefabSkeetToUse = duckPrefab;
			break;
			case 7:
			prefabSkeetToUse = prefabHealth;
			break;
			case 6:
			prefabSkeetToUse = slowTimePrefab;
			break;
			case 8:
			prefabSkeetToUse = prefabHealth;
			// This tints shared materials, so every object that uses them turns grey.
			Component[] childMeshRenderers = prefabSkeetToUse.GetComponentsInChildren(typeof(Renderer));
			foreach (Renderer childRenderer in childMeshRenderers)
			{
				childRenderer.sharedMaterial.color = new Color(0.3f, 0.3f, 0.3F, 1);
			}
			break;
			default:
			switch (difficulty)
			{
				case 0:
				prefabSkeetToUse = prefabSkeetEasy;
				isSkeet = false;
				break;
				case 1:
				prefabSkeetToUse = prefabSkeetMedium;
				isSkeet = false;
				break;
				case 2:
				prefabSkeetToUse = prefabSkeetHard;
				isSkeet = false;
				break;
			}
			break;
		}
		return isSkeet;
	}

	/// <summary>
	/// The first hit on an item raises UniqueTotal and reports an achievement, and every hit raises
	/// that item's own count. Old display copies are then destroyed, and each of the first
	/// uniqueSetSize panel children shows the matching item if it has ever been hit.
	/// </summary>
	public virtual void UniqueDown(int uniqueIndex)
	{
		if (PlayerPrefs.GetInt("Unique" + uniqueIndex, 0) == 0)
		{
			PlayerPrefs.SetInt("UniqueTotal", PlayerPrefs.GetInt("UniqueTotal", 0) + 1);
			new MessageAchievement("Unique", PlayerPrefs.GetInt("UniqueTotal", 0));
		}
		PlayerPrefs.SetInt("Unique" + uniqueIndex, PlayerPrefs.GetInt("Unique" + uniqueIndex, 0) + 1);
		GetComponent<AudioSource>().PlayOneShot(uniqueHitSound);
		Transform t;
		foreach (Transform u in uniqueItems)
		{
			if (u != null)
			{
				Destroy(u.gameObject);
			}
		}
		uniquePanelRunning = true;
		int set = uniqueIndex / uniqueSetSize;
		int offset = uniqueIndex % uniqueSetSize;
		float uniquePanelTime = 5.0f;
		int childCount = 0;
		uniquePanel.SetActive(true);
		// For uniqueIndex 7 with sets of 3, children 0, 1 and 2 show items 6, 7 and 8.
		foreach (Transform child in uniquePanel.transform)
		{
			if (childCount >= uniqueSetSize) break;
			int thisIndex = set * uniqueSetSize + childCount;
			// Resets the scale so the enlargement from an earlier hit does not carry over.
			child.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			if (PlayerPrefs.GetInt("Unique" + thisIndex, 0) > 0)
			{
				t = Instantiate(uniqueArray[thisIndex]);
				uniqueItems[childCount] = t;
				// Removing the Rigidbody keeps the copy in its slot.
				Destroy(t.GetComponent<Rigidbody>());
				t.SetParent(child);
				t.transform.localPosition = new Vector3(0, 0, 0);
				Quaternion rotation = t.transform.rotation;
				rotation.eulerAngles = new Vector3(0, 0, 30);
				t.transform.rotation = rotation;
				int scale = 20;
				t.transform.localScale = new Vector3(scale, scale, scale);
				Spinner s = t.gameObject.AddComponent<Spinner>();
				s.spinRate = 1;
				Temporary temp = t.gameObject.GetComponent<Temporary>();
				temp.life = uniquePanelTime;
				// The item just hit is drawn 1.3 times larger and spins ten times faster.
				if (uniqueIndex == thisIndex)
				{
					float multiplier = 1.3f;
					child.transform.localScale *= multiplier;
					t.transform.localScale *= multiplier;
					s.spinRate = 10;
				}
			}
			// A '?' label shows only for items never hit, and every other text is overwritten with
			// the hit count.
			Text[] uniqueNum = child.GetComponentsInChildren<Text>();
			foreach (Text n in uniqueNum)
			{
				if (n.text == "?" && PlayerPrefs.GetInt("Unique" + thisIndex, 0) > 0)
				{
					n.enabled = false;
				}
				else if (n.text == "?" && PlayerPrefs.GetInt("Unique" + thisIndex, 0) == 0)
				{
					n.enabled = true;
				}
				else
				{
					n.text = string.Empty + PlayerPrefs.GetInt("Unique" + thisIndex, 0);
				}
			}
			++childCount;
		}
		// uniquePanelRunning stays true until this coroutine finishes, blocking new collectible
		// launches meanwhile.
		// A panel from an earlier hit gives up its close, so this one shows its full time.
		if (closingUniquePanel != null) StopCoroutine(closingUniquePanel);
		closingUniquePanel = StartCoroutine(CloseUniquePanel(uniquePanelTime));
	}
	/// <summary>
	/// Hides the panel after waitTime and allows collectible launches again.
	/// </summary>
	public virtual IEnumerator CloseUniquePanel(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		uniquePanel.SetActive(false);
		uniquePanelRunning = false;
	}
	/// <summary>
	/// The scaling is cumulative, so 2 followed by 0.5 restores the delay. Only _DifficultyLevel
	/// resets it.
	/// </summary>
	public virtual void ScaleTowerDelayTime(float delayScale)
	{
		delayForTowerToUse *= delayScale;
	}
	/// <summary>
	/// Any level other than 0 to 2 changes neither the prefab nor the delay, but it is still
	/// stored.
	/// </summary>
	public virtual void _DifficultyLevel(MessageDifficultyLevel msg)
	{
		if (msg.difficultyLevel == 0)
		{
			prefabSkeetToUse = prefabSkeetEasy;
			delayForTowerToUse = delayForTowerEasy;
		}
		else if (msg.difficultyLevel == 1)
		{
			prefabSkeetToUse = prefabSkeetMedium;
			delayForTowerToUse = delayForTowerMedium;
		}
		else if (msg.difficultyLevel == 2)
		{
			prefabSkeetToUse = prefabSkeetHard;
			delayForTowerToUse = delayForTowerHard;
		}
		difficulty = msg.difficultyLevel;
	}
	/// <summary>
	/// The spread is a cone angle in degrees. Any other mode value keeps the previous spread.
	/// </summary>
	public virtual void _GameMode(MessageGameMode msg)
	{
		gameMode = msg.gameMode;
		if (msg.gameMode == 0)// normal
			skeetSpread = 6;
		else if (msg.gameMode == 1 || msg.gameMode == 2) //arcade or tower defense
			skeetSpread = 10;
		new MessageReturnToStartPosition();
	}
	/// <summary>
	/// Resetting pullCounter lets Update raise pullReady on the next frame, unless the first tower
	/// is automatic.
	/// </summary>
	public virtual void _PullReady(MessagePullReady msg)
	{
		pullDetails = msg.pullDetails;
		skillWaves = msg.pullSkillWaves;
		print("SkeetShot::_PullReady pullDetails: " + pullDetails);
		pullCounter = 0;
	}

	public virtual void _SetNextSpecial(MessageSetNextSpecial msg)
	{
		nextSpecial = msg.special;
	}
	/// <summary>
	/// Duck start runs the duck special (3) for ten seconds. Rapid fire and scatter also last ten
	/// seconds, and slow motion lasts slowDuration. Curse and health bonus change health by -1 and
	/// +1. Code 0 and any unlisted code end every timed effect.
	/// </summary>
	public virtual void _SetSpecial(MessageSetSpecial msg)
	{
		switch (msg.special)
		{
			case 2:
			new MessageShowText("New Unique Item!", 1, 1);
			break;
			case 4:
			new MessageShowText("Lucky Ducky!", 1, 1);
			currentSpecial = 3;
			specialTime = defaultSpecialTime;
			GetComponent<AudioSource>().PlayOneShot(specialActivated);
			break;
			case 5:
			new MessageShowText("Rapid Fire!", 1, 1);
			specialDelay = 0.4f;
			rapidTime = defaultSpecialTime;
			rapidMode = true;
			GetComponent<AudioSource>().PlayOneShot(specialActivated);
			break;
			case 6:
			new MessageShowText("Slow Motion!", 1, 1);
			Time.timeScale = slowTimeVal;
			slowTime = slowDuration;
			break;
			case 8:
			new MessageShowText("Curse!", 1, 1);
			new MessageHealthMod(-1);
			break;
			case 7:
			new MessageShowText("Health Bonus!", 1, 1);
			new MessageHealthMod(1);
			break;
			case 9:
			new MessageShowText("Scattershot!", 1, 1);
			scatterTime = defaultSpecialTime;
			GetComponent<AudioSource>().PlayOneShot(specialActivated);
			break;
			case 10:
			break;
			case 3:
			break;
			case 1:
			// Each bubble adds 0.2, so the fifth bubble earns a bomb and the fraction restarts at
			// 0.
			bombCount += bombIncrement;
			if (bombCount >= 1)
			{
				bombsEarned++;
				totalBombsEarned++;
				bombCount = 0;
			}
			break;
			case 0:
			default:
			Time.timeScale = 1.0f;
			currentSpecial = 0;
			specialTime = 0;
			rapidTime = 0;
			rapidMode = false;
			slowTime = 0;
			slowTimeMode = false;
			specialDelay = 1.0f;
			scatterTime = 0;
			break;

		}
	}
	/// <summary>
	/// Moves to the next position and restarts the count used by normal-mode position steps.
	/// </summary>
	public virtual void _UpdatePosition(MessageUpdatePosition msg)
	{
		currentPos++;
		new MessageSetPosition(currentPos);
		launchCounter = 0;
	}

	public virtual void _ReturnToStartPosition(MessageReturnToStartPosition msg)
	{
		// Modes 1 and 2 always start from arcadePos, while other modes start from the position set
		// by SetStartPos.
		if (gameMode == 1 || gameMode == 2)//arcade or tower defense
			currentPos = arcadePos;
		else
			currentPos = startPos;
		new MessageSetPosition(currentPos);
		launchCounter = 0;
	}

	public virtual void Main()
	{
	}
}
