/*
 * Tracks the score, the hit streak and the on-screen score labels for skeet shooting. Start finds
 * the canvas children and hides the flash template and the streak label. _GameMode decides whether
 * the game is arcade, skill or neither. _SkeetsHit pays combo bonuses through Bonus and, in arcade
 * mode without skill, updates the streak and multiplier. It also stores a running hit total in
 * PlayerPrefs and refreshes the labels.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	GameObject scoreText;
	GameObject scoreText2;
	GameObject streakText;
	RectTransform scoreFlashRect;
	public Transform scoreFlash;
	public AudioClip rewardSound;
	public int multiStage = 4;
	GameObject canvas;
	int totalHit;
	int totalShot;
	int currentStreak;
	int bestStreak;
	public int currentScore;
	int currentMulti = 1;
	bool arcade;
	bool skill;
	public AudioClip streakIncreaseSound;
	public AudioClip streakLostSound;
	public Color[] streakColors;
	/// <summary>
	/// Start needs an object named InGameCanvas with children named ScoreStreak, ScoreText,
	/// ScoreText2 and ScoreFlash. If any of them is missing, the gameObject access that follows
	/// throws.
	/// </summary>
	public virtual void Start() {
		Messenger.instance.Listen("score", this);
		Messenger.instance.Listen("pull", this);
		Messenger.instance.Listen("skeetsHit", this);
		Messenger.instance.Listen("gameMode", this);
		// Any colours set in the Inspector are replaced here. Indices 1 to 5 match the 5x, 10x,
		// 20x, 30x and 50x streak thresholds.
		streakColors = new Color[6];
		streakColors[0] = Color.white;
		streakColors[1] = Color.yellow;
		streakColors[2] = Color.green;
		streakColors[3] = Color.red;
		streakColors[4] = Color.magenta;
		streakColors[5] = Color.blue;
		float h;
		float s;
		float v;
		for (int i = 0; i < streakColors.Length; i++) {
			Color.RGBToHSV(streakColors[i], out h, out s, out v);
			// The saturation is halved, so pure yellow (s = 1) becomes s = 0.5 with the same hue
			// and value.
			streakColors[i] = Color.HSVToRGB(h, (s * 1f) / 2, v);
		}
		canvas = GameObject.Find("InGameCanvas");
		streakText = canvas.transform.Find("ScoreStreak").gameObject;
		scoreText = canvas.transform.Find("ScoreText").gameObject;
		scoreText2 = canvas.transform.Find("ScoreText2").gameObject;
		GameObject flashObj = canvas.transform.Find("ScoreFlash").gameObject;
		scoreFlashRect = flashObj.GetComponent<RectTransform>();
		// The ScoreFlash object stays hidden. Bonus copies its placement onto each new flash.
		flashObj.SetActive(false);
		streakText.SetActive(false);
		UpdateScoreMoney();
		UpdateScoreMoney2();
	}

	public virtual void _ScorePoints(MessageScorePoints msg) {
		totalHit++;
	}

	public virtual void _GameMode(MessageGameMode msg) {
		// Modes 1 and 2 are arcade, and mode 2 is also skill. Any other value switches to the
		// money-only label and clears both flags.
		if (msg.gameMode == 1 || msg.gameMode == 2) {
			scoreText.SetActive(true);
			scoreText2.SetActive(false);
			arcade = true;
			skill = msg.gameMode == 2;
		} else {
			streakText.SetActive(false);
			scoreText.SetActive(false);
			scoreText2.SetActive(true);
			arcade = false;
			skill = false;
		}
	}

	public virtual void _LaunchedSkeet(MessageLaunchedSkeet msg) {
		totalShot++;
	}

	/// <summary>
	/// Each call spawns a new flash under the canvas at the template's position, rotation and
	/// scale. It sets every child Text to "+bonus", plays the flash's AudioSource and adds the
	/// bonus to currentScore. The score is added in every mode, skill included.
	/// </summary>
	public virtual void Bonus(int bonusScore) {
		Transform obj = Instantiate(scoreFlash);
		obj.SetParent(canvas.transform);
		obj.localScale = new Vector3(1, 1, 1);
		obj.GetComponent<RectTransform>().localPosition = scoreFlashRect.localPosition;
		obj.GetComponent<RectTransform>().rotation = scoreFlashRect.rotation;
		obj.GetComponent<RectTransform>().localScale = scoreFlashRect.localScale;
		UnityEngine.UI.Text[] texts = obj.GetComponentsInChildren<UnityEngine.UI.Text>();
		foreach (var text in texts) {
			text.text = "+" + bonusScore;
		}
		AudioSource sound = obj.GetComponent<AudioSource>();
		sound.Play();
		currentScore += bonusScore;
	}

	public virtual void _SkeetsHit(MessageSkeetsHit msg) {
		int skeetsHit = msg.skeetsHit;
		int show = 1;
		int mood = 1;
		// Each combo bonus doubles: 2, 4, 8, 16 and 32 times the multiplier. It uses currentMulti
		// as it stood before this message, because the streak is updated later.
		switch(skeetsHit) {
		case 0:
		case 1:
			break;
		case 2:
			new MessageShowText("Double Hit!", show, mood);
			new MessageAchievement("Double Hit", 1);
			Bonus(currentMulti * 2);
			break;
		case 3:
			new MessageShowText("Triple Hit!!", show, mood);
			new MessageAchievement("Triple Hit", 1);
			Bonus(currentMulti * 4);
			break;
		case 4:
			new MessageShowText("Quad Hit!!", show, mood);
			new MessageAchievement("Quad Hit", 1);
			Bonus(currentMulti * 8);
			break;
		case 5:
			new MessageShowText("Quint Hit!!!", show, mood);
			new MessageAchievement("Quint Hit", 1);
			Bonus(currentMulti * 16);
			break;
		case 6:
		case 7:
		// Six or more hits all take the Mega Hit branch, which also plays rewardSound.
		default:
			new MessageShowText("Mega Hit!!!!", show, mood);
			new MessageAchievement("Mega Hit", 1);
			GetComponent<AudioSource>().PlayOneShot(rewardSound);
			Bonus(currentMulti * 32);
			break;
		}
		if (arcade && !skill) {
			int prevStreak;
			// Any hit extends the streak by the number of skeets. A message with zero hits resets
			// the streak to 0.
			if (skeetsHit > 0) {
				currentStreak = currentStreak + skeetsHit;
				if (currentStreak > bestStreak) {
					bestStreak = currentStreak;
				}
				PlayerPrefs.SetInt("SkeetsHit", PlayerPrefs.GetInt("SkeetsHit", 0) + skeetsHit);
			} else {
				currentStreak = 0;
			}
			prevStreak = currentMulti;
			// Example with multiStage 4: a streak of 6 gives a multiplier of 2, and 3 more hits
			// raise the streak to 9, so the multiplier becomes 1 + 9/4 = 3 by integer division.
			currentMulti = 1 + (currentStreak / multiStage);
			string currentMultiText = "X" + currentMulti;
			// Passing true includes inactive children, since the streak label may be hidden at
			// this point.
			Text[] streakTexts = streakText.GetComponentsInChildren<Text>(true);
			foreach (var text in streakTexts) {
				text.text = currentMultiText;
			}
			if (currentMulti > 1) {
				streakText.SetActive(true);
			} else {
				// The loss sound plays only when a multiplier above 1 falls back to 1.
				if (prevStreak > 1) {
					GetComponent<AudioSource>().PlayOneShot(streakLostSound);
				}
				streakText.SetActive(false);
				streakText.GetComponent<Image>().color = streakColors[0];
			}
			if (prevStreak < currentMulti) {
				new MessageShowText(currentMultiText + " Bonus!", 1, 1);
				new MessageSetNextSpecial(7);
				// Each threshold is checked on its own, so a jump across several thresholds fires
				// each achievement, and the colour of the highest one crossed is the one that
				// stays.
				if (prevStreak < 5 && currentMulti >= 5) {
					new MessageAchievement("5x Streak", 1);
					GetComponent<AudioSource>().PlayOneShot(streakIncreaseSound);
					streakText.GetComponent<Image>().color = streakColors[1];
				}
				if (prevStreak < 10 && currentMulti >= 10) {
					new MessageAchievement("10x Streak", 1);
					GetComponent<AudioSource>().PlayOneShot(streakIncreaseSound);
					streakText.GetComponent<Image>().color = streakColors[2];
				}
				if (prevStreak < 20 && currentMulti >= 20) {
					new MessageAchievement("20x Streak", 1);
					GetComponent<AudioSource>().PlayOneShot(streakIncreaseSound);
					streakText.GetComponent<Image>().color = streakColors[3];
				}
				if (prevStreak < 30 && currentMulti >= 30) {
					new MessageAchievement("30x Streak", 1);
					GetComponent<AudioSource>().PlayOneShot(streakIncreaseSound);
					streakText.GetComponent<Image>().color = streakColors[4];
				}
				if (prevStreak < 50 && currentMulti >= 50) {
					new MessageAchievement("50x Streak", 1);
					GetComponent<AudioSource>().PlayOneShot(streakIncreaseSound);
					streakText.GetComponent<Image>().color = streakColors[5];
				}
			}
		} else {
			// Outside plain arcade mode, hits still add to the stored total and the money-only
			// label is refreshed.
			PlayerPrefs.SetInt("SkeetsHit", PlayerPrefs.GetInt("SkeetsHit", 0) + skeetsHit);
			UpdateScoreMoney2();
		}
		if (!skill) {
			// Unlike the bonus, this uses the updated multiplier. In the example above, 3 hits
			// with the multiplier now at 3 add 9 points, after a bonus of 2 * 4 = 8.
			currentScore = currentScore + (currentMulti * skeetsHit);
			UpdateScoreMoney();
		}
	}

	public virtual void UpdateScoreMoney() {
		Text[] scoreTexts = scoreText.GetComponentsInChildren<Text>();
		foreach (var text in scoreTexts) {
			// Only children named exactly Text and Text2 are filled: the first with the score and
			// the second with the stored money.
			if (text.name == "Text") {
				text.text = "Score: " + currentScore;
			}
			if (text.name == "Text2") {
				// GetInt returns 0 when no gameMoney value has been stored.
				int money = PlayerPrefs.GetInt("gameMoney");
				// C0 formats the amount as currency with no decimal places, in the current
				// culture.
				text.text = String.Format("{0:C0}", money);
			}
		}
	}

	public virtual void UpdateScoreMoney2() {
		Text[] scoreTexts = scoreText2.GetComponentsInChildren<Text>();
		foreach (var text in scoreTexts) {
			if (text.name == "Text2") {
				int money = PlayerPrefs.GetInt("gameMoney");
				text.text = String.Format("{0:C0}", money);
			}
		}
	}

	public virtual void Main() {
	}
}
