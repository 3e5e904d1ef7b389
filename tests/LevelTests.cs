/*
 * Drives whole game levels through scripted input and checks what each part of play leaves behind.
 * Each test starts a session with `Play`, optionally with saved preferences, a seed or a mode,
 * difficulty and location. It then runs timed steps such as waits, presses, clicks and touches,
 * and posts game messages directly. It reads results from named scene objects, `PlayerPrefs`,
 * static game fields and logged lines. The helpers shoot as a player would, freeze a target in the
 * air, and poll until a target with a given special appears.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	static Shotgun Gun() => Play.Get<Shotgun>("ShootingCamera");
	static SkeetShot Launcher() => Play.Get<SkeetShot>("ShootingCamera");
	static bool Shows(string name) => Play.Find(name) != null;

	/// <summary>Aims at the target and pulls the trigger, as the player would.</summary>
	static void Shoot(Play play, GameObject target)
	{
		Play.AimAt(target);
		play.Run("press Jump");
	}
	/// <summary>Stops a target in the air, so slow pellets can reach it where it was aimed at.</summary>
	static void Hang(GameObject target)
	{
		target.GetComponent<Rigidbody>().velocity = Vector3.zero;
		target.GetComponent<Rigidbody>().useGravity = false;
	}
	/// <summary>Waits for the next launched target that carries this special.</summary>
	static GameObject Special(Play play, int flag)
	{
		for (int i = 0; i < 200; i++)
		{
			var found = Play.Targets().FirstOrDefault(t => t.GetComponent<SkeetDown>().specialFlag == flag);
			if (found) return found;
			play.Run("wait 0.05");
		}
		return null;
	}

	[Fact]
	public void J09_LevelStart()
	{
		var play = new Play().Run("wait 0.5", "click txt_Tour", "wait 2.5", "click txt_Easy", "wait 2.5", "click backyard_plane", "wait 0.3");
		Assert.Equal("Backyard", Play.Shown());
		float fadingIn = Play.Get<GUIText>("TitleText").color.a;
		play.Run("wait 1.5");
		// A strict range rules out both endpoints, so a title that was already fully shown, or not
		// yet shown at all, fails.
		Assert.InRange(fadingIn, 0.01f, 0.99f);
		Assert.Equal(1f, Play.Get<GUIText>("TitleText").color.a);
		Assert.True(Shows("CartridgeViewer"));
		Assert.Equal(2, Gun().bulletLimit);
		Assert.True(Gun().safety);
		play.Run("wait 2.5");
		Assert.Equal("Top 2 Advance", Play.Shown());
		play.Run("wait 4");
		Assert.Equal(0f, Play.Get<GUIText>("TitleText").color.a);
	}

	[Fact]
	public void J09_Location_4_shows_no_advance_text_and_arcade_removes_the_cartridges()
	{
		// With location 4 unlocked in Arcade Easy, the level loads directly. The test expects no
		// advance text even after 5 s, no cartridge display, and an unlimited shell count of -1.
		var play = new Play("Arcade Easy Location Unlocked=4").Level("Arcade", "Easy", "olympics_plane");
		Assert.Equal(4, Engine.loadedLevel);
		Assert.Equal("Olympics", Play.Shown());
		Assert.False(Shows("CartridgeViewer"));
		Assert.Equal(-1, Gun().bulletLimit);
		play.Run("wait 5");
		Assert.Equal("Olympics", Play.Shown());
	}

	[Fact]
	public void J10_TourRound()
	{
		var play = new Play().Level().Run("wait 3");
		Assert.True(Shows("ButtonPull"));
		// Z is the pull key: it hides the pull button, releases the safety and launches exactly
		// one target, which starts at negative x.
		play.Run("press Z");
		Assert.False(Shows("ButtonPull"));
		Assert.False(Gun().safety);
		GameObject first = Play.Targets().Single();
		Assert.True(first.transform.position.x < 0);
		play.Run("wait 1", "aim", "press Jump");
		// Firing one shell drops the limit from 2 to 1. When the pull button returns, the limit is
		// back at 2 and the second shell's renderer is visible again.
		Assert.Equal(1, Gun().bulletLimit);
		while (!Shows("ButtonPull")) play.Run("wait 0.01");
		Assert.Equal(2, Gun().bulletLimit);
		Assert.True(Gun().safety);
		Assert.True(GameObject.FindWithTag("shell2").GetComponent<Renderer>().enabled);
		play.Run("click ButtonPull", "wait 0.5");
		Assert.False(Shows("ButtonPull"));
		// The second target of the round is expected on the other side, at positive x.
		Assert.True(Play.Targets().Single().transform.position.x > 0);
		Assert.False(Gun().safety);
		play.Run("press Jump");
		// Two fire sounds: one from each pull.
		Assert.Equal(2, Play.Count("Sound shotgunFire"));
	}

	[Fact]
	public void J10_The_shooter_moves_on_after_launchPosNumber_targets_and_the_idle_pull_button_flashes()
	{
		var play = new Play().Level().Run("wait 3");
		Transform rig = Play.Find("Gameplay").transform;
		// Before any pull the rig faces 72°. It still faces 72° after two pulls, and only the
		// third pull moves it, to 48°.
		Assert.Equal(72f, rig.eulerAngles.y, 1);
		play.Run("press Z", "wait 6", "press Z", "wait 6");
		Assert.Equal(72f, rig.eulerAngles.y, 1);
		// The camera rotation is reset first, so the check after the move can expect a local
		// rotation of exactly 180° about z.
		Play.Find("ShootingCamera").transform.rotation = Quaternion.identity;
		play.Run("press Z");
		Assert.Equal(48f, rig.eulerAngles.y, 1);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0, 0, 180), Play.Find("ShootingCamera").transform.localRotation), 1);
		play.Run("wait 17");
		// Samples 12 alpha values 0.05 s apart, 0.6 s in all, after the button has been idle for
		// 17 s. A flashing button must show both fully transparent and fully opaque values in that
		// window.
		var alphas = Enumerable.Range(0, 12).Select(i => { play.Run("wait 0.05"); return Play.Get<Image>("ButtonPull").color.a; }).ToList();
		Assert.Contains(0f, alphas);
		Assert.Contains(1f, alphas);
		while (Play.Get<Image>("ButtonPull").color.a != 0) play.Run("wait 0.03");
		play.Run("press Z", "wait 6");
		Assert.Equal(1f, Play.Get<Image>("ButtonPull").color.a);
	}

	[Fact]
	public void J11_ArcadeRound()
	{
		// Seed 4 makes the arcade launches repeatable. At least two pulls are expected in the
		// first 3.2 s, and that count is reused as the size of one round.
		var play = new Play(seed: 4).Level("Arcade").Run("wait 3", "press Z", "wait 3.2");
		int firstRound = Play.Count("Sound pull");
		Assert.True(firstRound >= 2);
		// Creating the message posts it. Special 5 is expected to be rapid fire, which appears as
		// a green target.
		new MessageSetNextSpecial(5);
		GameObject rapid = Special(play, 5);
		Assert.Equal(new Color(0.1f, 0.8f, 0.1f, 1), rapid.GetComponentInChildren<Renderer>().material.color);
		Shoot(play, rapid);
		Assert.Contains("Rapid Fire!", Play.Shown());
		Assert.True(Launcher().rapidMode);
		float bar = Play.Get<RectTransform>("RapidBar").sizeDelta.x;
		play.Run("wait 1");
		// After 1 s the rapid bar must have shrunk by at least one unit but not reached zero
		// width.
		Assert.InRange(Play.Get<RectTransform>("RapidBar").sizeDelta.x, 1, bar - 1);
		new MessageBlackOutHalfway();
		Assert.False(Launcher().rapidMode);
		int launched = Play.Count("Sound pull");
		play.Run("wait 4");
		// With rapid mode ended by the halfway blackout, no launches may happen for 4 s. Only the
		// pull-ready message plus `pullPressed` starts a further round of the same size as the
		// first.
		Assert.Equal(launched, Play.Count("Sound pull"));
		new MessagePullReady(4);
		play.Run("wait 0.1");
		Launcher().pullPressed();
		play.Run("wait 3.2");
		Assert.Equal(launched + firstRound, Play.Count("Sound pull"));
	}

	[Theory]
	[InlineData(6, "Slow Motion!")]
	[InlineData(9, "Scattershot!")]
	[InlineData(8, "Curse!")]
	[InlineData(7, "Health Bonus!")]
	[InlineData(4, "Lucky Ducky!")]
	public void J11_Each_special_applies_when_hit(int flag, string text)
	{
		// For each special flag, the test expects its banner text. Two flags also have a
		// measurable effect: flag 6 halves `Time.timeScale`, and flag 9 sets the scatter amount to
		// 1.5.
		var play = new Play(seed: 4).Level("Arcade").Run("wait 3", "press Z", "wait 0.2");
		new MessageSetNextSpecial(flag);
		Shoot(play, Special(play, flag));
		Assert.Contains(text, Play.Shown());
		if (flag == 6) Assert.Equal(0.5f, Time.timeScale);
		if (flag == 9) Assert.Equal(1.5f, Shotgun.scatterAmount);
	}

	[Fact]
	public void J11_A_unique_item_shows_on_the_panel_and_is_counted()
	{
		var play = new Play(seed: 4).Level("Arcade").Run("wait 3", "press Z", "wait 0.2");
		new MessageSetNextSpecial(2);
		// Special 2 is a unique item. One hit shows the panel, sets `UniqueTotal` to 1 and logs
		// three progress-increment plugin calls.
		Shoot(play, Special(play, 2));
		Assert.True(Shows("UniquePanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("UniqueTotal"));
		Assert.Equal(3, Play.Count("Plugin ReportProgressIncrement"));
		play.Run("wait 0.3");
		// Takes an ordinary target launched after the unique one, to check that hitting it still
		// works while the panel is up. Layer 0 and the absence of logged exceptions are the signs.
		GameObject next = Play.Targets().First(t => t.GetComponent<SkeetDown>().specialFlag == 0);
		Hang(next);
		Shoot(play, next);
		play.Run("wait 0.1");
		Assert.Equal(0, next.layer);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Exception"));
		play.Run("wait 6");
		// The unique panel is expected to be gone within 6 s.
		Assert.False(Shows("UniquePanel"));
	}

	[Fact]
	public void J12_SkillRound()
	{
		// The first skill wave holds two targets. The slow-motion camera must appear only after
		// the second hit, which also sets `skillPaused`.
		var play = new Play().Level("Skill").Run("wait 3", "press Z", "wait 0.25");
		GameObject[] wave = Play.Targets();
		Assert.Equal(2, wave.Length);
		Shoot(play, wave[0]);
		Assert.Null(GameObject.Find("SkillCam(Clone)"));
		Shoot(play, wave[1]);
		Assert.NotNull(GameObject.Find("SkillCam(Clone)"));
		Assert.True(TurnManager.skillPaused);
		play.Run("wait 4");
		Assert.True(Shows("ButtonPull"));
		play.Run("press Z", "wait 2");
		Assert.False(TurnManager.skillPaused);
		// After the next pull, the pause is cleared, four targets remain before the fade, and six
		// pull sounds have played in all.
		Assert.Equal(4, TurnManager.skeetsBeforeFade);
		Assert.Equal(6, Play.Count("Sound pull"));
	}

	[Fact]
	public void J13_Fire()
	{
		// The Jump press before any pull must make no sound at all, not even a dry click, because
		// the safety is still on.
		var play = new Play().Level().Run("wait 3", "press Jump");
		Assert.False(Play.Logged("Sound shotgunFire"));
		Assert.False(Play.Logged("Sound dryShot"));
		Assert.Null(Play.Find("Shard0"));
		play.Run("press Z", "wait 0.5", "aim");
		Vector3 gun = Play.Find("Gun").transform.localPosition;
		GameObject target = Play.Targets().Single();
		play.Run("press Jump");
		Assert.True(Play.Logged("Sound shotgunFire"));
		// Money goes from the 10000 starting balance that the menu tests show to 10002 after one
		// hit.
		Assert.Equal(10002, PlayerPrefs.GetInt("gameMoney"));
		foreach (Transform shard in GameObject.Find("SkeetFrags(Clone)").transform)
			Assert.InRange(Vector3.Distance(shard.position, target.transform.position), 0, 1);
		Assert.NotNull(GameObject.Find("Smoke(Clone)"));
		// One of the two shells is spent, so its renderer hides, an ejected shell is shown, and
		// the gun's local position moves in recoil.
		Assert.False(GameObject.FindWithTag("shell2").GetComponent<Renderer>().enabled);
		Assert.True(Shows("ShellEject"));
		Assert.NotEqual(gun, Play.Find("Gun").transform.localPosition);
	}

	[Fact]
	public void J13_Out_of_shells_clicks_dry_and_a_reload_animates()
	{
		// Three trigger presses on a two-shell gun: two fire sounds, then a dry shot.
		var play = new Play().Level().Run("wait 3", "press Z", "wait 0.5", "press Jump", "wait 0.3", "press Jump", "wait 0.3", "press Jump");
		Assert.Equal(2, Play.Count("Sound shotgunFire"));
		Assert.True(Play.Logged("Sound dryShot"));
		play.Run("wait 6");
		Vector3 rest = Play.Find("Gun").transform.localPosition;
		new MessageReload();
		play.Run("wait 0.3");
		// The gun's resting position is taken after a 6 s settle, so any change 0.3 s after
		// `MessageReload` comes from the reload animation.
		Assert.NotEqual(rest, Play.Find("Gun").transform.localPosition);
	}

	[Fact]
	public void J13_Two_quick_hits_with_a_fast_swing_make_a_skill_shot()
	{
		var play = new Play().Level("Arcade", "Hard").Run("wait 3", "press Z", "wait 0.25");
		// The spread is narrowed and the gun's angle offset removed, so aimed pellets land where
		// `Shoot` points.
		Gun().pelletSpread = 0.5f;
		Shotgun.gunOffsetAngle = 0;
		Shoot(play, Play.Targets().Single());
		Assert.Equal(10002, PlayerPrefs.GetInt("gameMoney"));
		play.Run("wait 0.3");
		// The rightmost target is shot 0.3 s after the first hit. That quick, wide turn between
		// two hits is what the skill-shot banner, leaderboard report and skill camera are expected
		// to follow.
		Shoot(play, Play.Targets().OrderBy(t => t.transform.position.x).Last());
		Assert.Contains("Skill Shot! Speed:", Play.Shown());
		Assert.True(Play.Logged("Plugin ReportScoreAndroid CgkIl4emwLYdEAIQJA "));
		Assert.NotNull(GameObject.Find("SkillCam(Clone)"));
	}

	[Fact]
	public void J14_Scoring()
	{
		var play = new Play().Level("Arcade").Run("wait 3", "press Z", "wait 0.2", "aim", "press Jump");
		// The first hit scores 1.
		Assert.Equal("Score: 1", Play.Find("ScoreText").GetComponentsInChildren<Text>().First(t => t.name == "Text").text);
		// Three single hits in a row start an X2 streak. A double hit then flashes "+4", logs a
		// progress report and brings the score to 13.
		for (int i = 0; i < 3; i++) new MessageSkeetsHit(1);
		Assert.Contains("X2 Bonus!", Play.Shown());
		Assert.Equal("X2", Play.Find("ScoreStreak").GetComponentInChildren<Text>().text);
		new MessageSkeetsHit(2);
		Assert.Contains("Double Hit!", Play.Shown());
		Assert.True(Play.Logged("Plugin ReportProgress CgkIl4emwLYdEAIQBQ"));
		Assert.Equal("+4", GameObject.Find("ScoreFlashPrefab(Clone)").GetComponentInChildren<Text>().text);
		Assert.Equal("Score: 13", Play.Find("ScoreText").GetComponentsInChildren<Text>().First(t => t.name == "Text").text);
		// A message with zero hits ends the streak: the streak display hides and the streak-lost
		// sound plays.
		new MessageSkeetsHit(0);
		Assert.False(Shows("ScoreStreak"));
		Assert.True(Play.Logged("Sound streakLost"));
	}

	[Fact]
	public void J14_Hit_counts_name_their_bonus_and_a_long_streak_recolours()
	{
		var play = new Play().Level().Run("wait 0.5");
		string[] texts = { "Double Hit!", "Triple Hit!!", "Quad Hit!!", "Quint Hit!!!", "Mega Hit!!!!", "Mega Hit!!!!" };
		// Hit counts 2 to 7 map to `texts[n - 2]`. Both 6 and 7 give "Mega Hit!!!!", so the top
		// bonus name repeats past six. The checks after the loop expect six reports with the
		// shared id prefix, and two with one full id.
		for (int n = 2; n <= 7; n++)
		{
			new MessageSkeetsHit(n);
			Assert.Contains(texts[n - 2], Play.Shown());
		}
		Assert.Equal(6, Play.Count("Plugin ReportProgress CgkIl4emwLYdEAIQ"));
		Assert.Equal(2, Play.Count("Plugin ReportProgress CgkIl4emwLYdEAIQFg"));
		play = new Play().Level("Arcade").Run("wait 0.5");
		// Modes are switched to 2 and back to 1 before the streak is built. The 16 single hits are
		// then expected to reach X5, log a further report and tint the streak image away from
		// white.
		new MessageGameMode(2);
		new MessageGameMode(1);
		for (int i = 0; i < 16; i++) new MessageSkeetsHit(1);
		Assert.True(Play.Logged("Plugin ReportProgress CgkIl4emwLYdEAIQGw"));
		Assert.Equal("X5", Play.Find("ScoreStreak").GetComponentInChildren<Text>().text);
		Assert.NotEqual(Color.white, Play.Get<Image>("ScoreStreak").color);
	}

	[Fact]
	public void J14_Tour_keeps_no_streak_and_counts_hits_into_money_text()
	{
		var play = new Play().Level().Run("wait 0.5");
		new MessageSkeetsHit(1);
		new MessageSkeetsHit(1);
		// In Tour mode, hits still count into `SkeetsHit`, but no streak is shown and the money
		// text stays at $10,000.
		Assert.Equal(2, PlayerPrefs.GetInt("SkeetsHit"));
		Assert.False(Shows("ScoreStreak"));
		Assert.Equal("$10,000", Play.Find("ScoreText2").GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void J15_Misses()
	{
		var play = new Play().Level().Run("wait 3", "press Z");
		GameObject target = Play.Targets().Single();
		// Left unhit for 2.6 s, the target lands: `down` is set, its layer is 0 and a splash
		// appears. After 3 s more, exactly one pull-ready with detail 1 is logged.
		play.Run("wait 2.6");
		Assert.True(target.GetComponent<SkeetDown>().down);
		Assert.Equal(0, target.layer);
		Assert.NotNull(GameObject.Find("Splash(Clone)"));
		play.Run("wait 3");
		Assert.Equal(1, Play.Count("SkeetShot::_PullReady pullDetails: 1"));
	}

	[Fact]
	public void J15_A_target_that_outlives_its_time_is_missed_once()
	{
		// On the moon location, the target is still airborne at 4.5 s. By 5.5 s it must have been
		// removed and counted as a miss exactly once, not once per frame.
		var play = new Play("Tour Easy Location Unlocked=8").Level("Tour", "Easy", "moon_plane").Run("wait 3", "press Z", "wait 4.5");
		Assert.False(Play.Logged("SkeetShot::_PullReady pullDetails: 1"));
		play.Run("wait 1");
		Assert.Empty(Play.Targets());
		Assert.Equal(1, Play.Count("SkeetShot::_PullReady pullDetails: 1"));
	}

	[Fact]
	public void J16_Bombs()
	{
		// The bomb button launches a bomb. Shooting it plays the bomb sound, untags it, adds no
		// money, and after 0.5 s leaves an explosion and a destroyed bomb.
		var play = new Play().Level("Arcade").Run("wait 3", "press Z", "click ButtonBomb", "wait 0.3");
		Gun().pelletSpread = 0.5f;
		Shotgun.gunOffsetAngle = 0;
		GameObject bomb = GameObject.Find("Bomb(Clone)");
		Shoot(play, bomb);
		Assert.True(Play.Logged("Sound bombSound"));
		Assert.Equal("Untagged", bomb.tag);
		Assert.Equal(10000, PlayerPrefs.GetInt("gameMoney"));
		play.Run("wait 0.5");
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.False(bomb);
	}

	[Fact]
	public void J16_A_blast_takes_targets_and_sets_off_other_bombs_and_shot_bombs_earn_achievements()
	{
		var play = new Play().Level("Arcade").Run("wait 3");
		SkeetShot launcher = Launcher();
		// Places an object with gravity off, so it stays where it was put while the blast is
		// tested.
		Transform Place(Transform prefab, Vector3 at)
		{
			Transform t = Object.Instantiate(prefab, at, Quaternion.identity);
			t.GetComponent<Rigidbody>().useGravity = false;
			return t;
		}
		Transform bomb = Place(launcher.prefabBomb, new Vector3(0, 5, 20));
		// The target sits 1.2 units from the first bomb and the second bomb 1 unit away on the
		// other side. The target is then expected to be destroyed and the second bomb hidden, with
		// smoke present.
		Transform target = Place(launcher.prefabSkeetEasy, new Vector3(1.2f, 5, 20));
		target.gameObject.AddComponent<SkeetDown>();
		Transform other = Place(launcher.prefabBomb, new Vector3(-1, 5, 20));
		play.Run("wait 0.1");
		// Making the bomb's collider a trigger is the only change before the blast checks that
		// follow.
		bomb.GetComponent<SphereCollider>().isTrigger = true;
		play.Run("wait 0.3");
		Assert.False(target);
		Assert.NotNull(GameObject.Find("Smoke(Clone)"));
		Assert.False(other.GetComponent<Renderer>().enabled);
		Gun().pelletSpread = 0.5f;
		Shotgun.gunOffsetAngle = 0;
		play.Run("press Z");
		// Launches and shoots five bombs, one at a time. Each time it picks the most recent object
		// tagged Bomb in scene order. The achievement report is expected after these shots.
		for (int i = 0; i < 5; i++)
		{
			play.Run("click ButtonBomb", "wait 0.3");
			Shoot(play, Engine.Scene().Last(g => g.tag == "Bomb"));
		}
		Assert.True(Play.Logged("Plugin ReportProgress null"));
	}

	[Fact]
	public void J17_RigidPelletsAndSplitting()
	{
		var play = new Play().Level().Run("wait 3", "press Z", "wait 0.4");
		// Switching from raycasts to physical pellets makes the hit go through collisions. The
		// body's joint break force of 1 and its enabled box collider are what the test expects
		// afterwards.
		Gun().useRayCast = false;
		Gun().useRigidPellets = true;
		GameObject target = Play.Targets().Single();
		Hang(target);
		Shoot(play, target);
		play.Run("wait 0.5");
		Transform body = target.transform.Find("Body");
		Assert.Equal(1f, body.GetComponent<FixedJoint>().breakForce);
		Assert.True(body.GetComponent<BoxCollider>().enabled);
		var splitter = new GameObject("Splitter");
		// A `Split` with a one-second split time is expected to produce four `Split` objects in
		// all within 2.1 s.
		splitter.AddComponent<Split>().splitTime = 1;
		play.Run("wait 2.1");
		Assert.Equal(4, Engine.Scene().Count(g => g.GetComponent<Split>()));
	}

	[Fact]
	public void J17_A_smoking_pellet_removes_the_target()
	{
		var play = new Play().Level().Run("wait 3", "press Z", "wait 0.4");
		Gun().useRayCast = false;
		Gun().useRigidPellets = true;
		// The flag is set on the pellet prefab, so pellets created from it for this shot carry
		// smoke. The hit is expected to remove the target.
		Gun().prefabPellet.GetComponent<Shot>().smokeOn = true;
		GameObject target = Play.Targets().Single();
		Hang(target);
		Shoot(play, target);
		play.Run("wait 0.5");
		Assert.False(target);
		Assert.NotNull(GameObject.Find("Smoke(Clone)"));
	}

	[Fact]
	public void J18_Aiming()
	{
		var play = new Play().Level().Run("wait 3");
		Transform cam = Play.Find("ShootingCamera").transform;
		Quaternion start = cam.rotation;
		// Holding the right arrow for 1 s turns 50°, and joystick button 2 returns to the start. A
		// 200 px swipe turns 27.8° and a 640 px swipe 75°, so the turn does not grow in proportion
		// to the swipe length.
		play.Run("hold RightArrow 1");
		Assert.Equal(50f, Quaternion.Angle(start, cam.rotation), 0);
		play.Run("press joystick button 2");
		Assert.Equal(0f, Quaternion.Angle(start, cam.rotation), 0);
		play.Run("touch began 640 360", "touch moved 840 360", "touch ended 840 360");
		Assert.Equal(27.8f, Quaternion.Angle(start, cam.rotation), 0);
		Quaternion swiped = cam.rotation;
		play.Run("touch began 640 360", "touch moved 1280 360", "touch ended 1280 360");
		Assert.Equal(75f, Quaternion.Angle(swiped, cam.rotation), 0);
		// Clicking this screen point resets the camera to the identity rotation.
		play.Run("click 765 175");
		Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, cam.rotation), 1);
		// A tap before any pull fires nothing. After the pull, a tap at 900,300 fires, a tap at
		// 300,220 does not, and a stationary touch together with a new touch fires again.
		play.Run("touch began 900 300", "touch ended 900 300");
		Assert.False(Play.Logged("Sound shotgunFire"));
		play.Run("press Z", "wait 0.5", "touch began 900 300", "touch ended 900 300");
		Assert.Equal(1, Play.Count("Sound shotgunFire"));
		play.Run("touch began 300 220", "touch ended 300 220");
		Assert.Equal(1, Play.Count("Sound shotgunFire"));
		play.Run("touch stationary 900 300 began 700 300");
		Assert.Equal(2, Play.Count("Sound shotgunFire"));
	}

	[Fact]
	public void J18_The_gyroscope_steers_when_on_and_its_setting_is_saved()
	{
		var play = new Play(gyro: true).Level().Run("wait 3");
		Transform cam = Play.Find("ShootingCamera").transform;
		Quaternion start = cam.rotation;
		// The quaternion (0, 0.2588, 0, 0.9659) is a turn about y by 2·asin(0.2588), which is
		// about 30°, the angle the camera is expected to follow.
		play.Run("gyro 0 0.2588 0 0.9659");
		Assert.Equal(30f, Quaternion.Angle(start, cam.rotation), 0);
		play.Run("click ButtonPause", "wait 0.1", "click ButtonGyro", "wait 0.1");
		Assert.Equal("Gyro Off", Play.Find("ButtonGyro").GetComponentInChildren<Text>().text);
		// The defaults passed to `GetInt` are the opposite of the expected values, so each check
		// proves the setting was actually stored, not just defaulted.
		Assert.Equal(0, PlayerPrefs.GetInt("GyroSetting", 1));
		Assert.False(GyroCam.gyroBool);
		play.Run("click ButtonGyro");
		Assert.Equal("Gyro On", Play.Find("ButtonGyro").GetComponentInChildren<Text>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("GyroSetting", 0));
	}

	[Fact]
	public void J19_Pause()
	{
		// Pausing sets the time scale to 0 and swaps the pause and gyro buttons for resume and
		// quit. Resuming reverses both. The app-level pause and resume events must have the same
		// effect.
		var play = new Play().Level().Run("wait 1", "click ButtonPause", "wait 0.1");
		Assert.True(GameSettings.paused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shows("ButtonResume") && Shows("ButtonQuit"));
		Assert.False(Shows("ButtonPause") || Shows("ButtonGyro"));
		play.Run("click ButtonResume", "wait 0.1");
		Assert.False(GameSettings.paused);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shows("ButtonPause"));
		Assert.False(Shows("ButtonResume"));
		play.Run("app pause");
		Assert.True(GameSettings.paused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shows("ButtonQuit"));
		play.Run("app resume");
		Assert.False(GameSettings.paused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J19_The_menu_unpauses_on_entry()
	{
		var play = new Play().Run("wait 0.1");
		// In the menu, an app pause sets the time scale to 0, but within 0.1 s the menu is
		// expected to have cleared the pause.
		play.Run("app pause");
		Assert.Equal(0f, Time.timeScale);
		play.Run("wait 0.1");
		Assert.False(GameSettings.paused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J20_OffScreenIndicators()
	{
		var play = new Play().Level().Run("wait 3", "press Z", "wait 0.1");
		// The indicator is found among the GUI draw records. Its last space-separated field is a
		// scale, which must lie strictly between 0 and 1 while the target is off screen. Once the
		// player aims at the target, no indicator is drawn.
		string indicator = GUI.drawn.Single(d => d.StartsWith("texture [indicator]"));
		Assert.Contains("x:1248", indicator);
		Assert.Contains("angle 0", indicator);
		float scale = float.Parse(indicator.Substring(indicator.LastIndexOf(' ') + 1));
		Assert.InRange(scale, 0.01f, 0.99f);
		play.Run("aim", "wait 0.03");
		Assert.DoesNotContain(GUI.drawn, d => d.StartsWith("texture [indicator]"));
	}
}
