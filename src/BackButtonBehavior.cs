/*
 * Pause UI. Awake looks up the settings object and four buttons by name and stores them in static
 * fields, so the static Pause can reach them from any caller. Start lays out three stacked GUI
 * rects from the screen size and hides the buttons that only show while paused. PauseClick
 * switches between paused and running.
 */
using System;
using UnityEngine;

[Serializable()]
public class BackButtonBehavior : MonoBehaviour
{
	public AudioClip clickSound;
	public GUISkin customSkin;
	public GUISkin customSkinSmall;
	public GUISkin customSkinTiny;
	[NonSerialized()]
	public static Rect pauseStartButtonRect;
	[NonSerialized()]
	public static Rect menuQuitButtonRect;
	[NonSerialized()]
	public static Rect gyroButtonRect;
	[NonSerialized()]
	public static GameObject pauseButton;
	[NonSerialized()]
	public static GameObject resumeButton;
	[NonSerialized()]
	public static GameObject quitButton;
	[NonSerialized()]
	public static GameObject gyroButton;
	private GameObject settingsObj;
	public virtual void Awake()
	{
		settingsObj = GameObject.Find("Settings");
		pauseButton = GameObject.Find("ButtonPause");
		resumeButton = GameObject.Find("ButtonResume");
		quitButton = GameObject.Find("ButtonQuit");
		gyroButton = GameObject.Find("ButtonGyro");
	}

	public virtual void Start()
	{
		// Each rect is 15.6% of the screen wide and 10% tall, with its left edge at 2%. The rows
		// start 11.4% apart, which leaves a 1.4% gap between them. At 1280x720 the first rect sits
		// at (25.6, 28.8) with a size of 199.68 by 72.
		BackButtonBehavior.pauseStartButtonRect = new Rect(Screen.width * 0.02f,Screen.height * 0.04f,Screen.width * 0.156f,Screen.height * 0.1f);
		BackButtonBehavior.menuQuitButtonRect = new Rect(Screen.width * 0.02f,Screen.height * 0.154f,Screen.width * 0.156f,Screen.height * 0.1f);
		BackButtonBehavior.gyroButtonRect = new Rect(Screen.width * 0.02f,Screen.height * 0.268f,Screen.width * 0.156f,Screen.height * 0.1f);
		resumeButton.SetActive(false);
		quitButton.SetActive(false);
		gyroButton.SetActive(false);
	}

	public virtual void PauseClick()
	{
		GetComponent<AudioSource>().PlayOneShot(clickSound);
		// Pause receives the new state before the shared flag is flipped. These two lines must
		// stay in this order, or Pause gets the old state and the toggle runs backwards.
		BackButtonBehavior.Pause(!GameSettings.paused);
		GameSettings.paused = !GameSettings.paused;
	}

	public static void Pause(bool pauseState)
	{
		if (pauseState)
		{
			Time.timeScale = 0f;
			// This block is skipped when no ButtonPause was found, so timeScale still changes in
			// scenes that lack these buttons.
			if (BackButtonBehavior.pauseButton)
			{
				BackButtonBehavior.pauseButton.SetActive(!pauseState);
				BackButtonBehavior.resumeButton.SetActive(pauseState);
				BackButtonBehavior.quitButton.SetActive(pauseState);
				BackButtonBehavior.gyroButton.SetActive(pauseState);
				// The gyro button refreshes its state only when it is shown on pause.
				BackButtonBehavior.gyroButton.GetComponent<GyroToggle>().GyroCheck();
			}
		}
		else
		{
			Time.timeScale = 1f;
			if (BackButtonBehavior.pauseButton)
			{
				BackButtonBehavior.pauseButton.SetActive(!pauseState);
				BackButtonBehavior.resumeButton.SetActive(pauseState);
				BackButtonBehavior.quitButton.SetActive(pauseState);
				BackButtonBehavior.gyroButton.SetActive(pauseState);
			}
		}
	}

	public virtual void Main()
	{
	}
}
