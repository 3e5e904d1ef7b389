/*
 * Drives the main menu with scripted input and preset saved preferences, and checks the menu's
 * state. That state shows up as the highlighted entry, the selected UI object, the camera's yaw,
 * the loaded level and the stored values. Most tests start a `Play`, run timed steps, and read
 * results from `PlayerPrefs`, static settings, named scene objects and logged lines. Some call
 * menu or settings methods directly, to stand in for platform callbacks.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static readonly Color highlight = new Color(0.784f, 1f, 0.588f, 1f);
	/// <summary>
	/// The camera's yaw shows which menu page is in view.
	/// </summary>
	static float Yaw() => Camera.main.transform.eulerAngles.y;
	static MenuBehaviour Menu() => Play.Get<MenuBehaviour>("Main Camera");

	[Fact]
	public void J01_ChooseAndStartALevel()
	{
		var play = new Play();
		// Three downward steps, each 0.4 s apart, must land the highlight on `txt_Tour`. Three
		// submits then choose Tour, Easy and location 1, which are stored as 0, 0 and 1 and give a
		// gravity of -6.
		play.Run("wait 1", "axis Vertical -1", "wait 0.4", "axis Vertical -1", "wait 0.4", "axis Vertical -1", "wait 0.1");
		Assert.Equal(highlight, Play.Find("txt_Tour").GetComponent<TextMesh>().color);
		Assert.Equal(Color.white, Play.Find("txt_Trophy").GetComponent<TextMesh>().color);
		play.Run("wait 0.3", "press Submit", "wait 2", "axis Vertical -1", "wait 0.4", "press Submit", "wait 2", "axis Vertical -1", "wait 0.4", "press Submit", "wait 1");
		Assert.Equal(1, Engine.loadedLevel);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { GameSettings.instance.gameMode, GameSettings.instance.difficultyLevel, GameSettings.instance.location });
		Assert.Equal(new Vector3(0, -6, 0), Physics.gravity);
		// Starting a level must write the preferences file, and the file must contain the money
		// key.
		Assert.Contains("gameMoney", File.ReadAllText(play.prefsFile));
	}

	[Fact]
	public void J01_Choices_wrap_at_both_ends_and_location_8_has_weak_gravity()
	{
		var play = new Play("Arcade Hard Location Unlocked=8");
		// Moving up from the first entry wraps to the remove-ads text and selects its button.
		// Moving down from there wraps back to the GoPro entry.
		play.Run("wait 1", "axis Vertical 1", "wait 0.1");
		Assert.Equal(highlight, Play.Get<Text>("Text_rA").color);
		Assert.Equal(Play.Find("ButtonRemoveAds"), Play.Get<EventSystem>("EventSystem").currentSelectedGameObject);
		play.Run("wait 0.4", "axis Vertical -1", "wait 0.1");
		Assert.Equal(highlight, Play.Find("txt_GoPro").GetComponent<TextMesh>().color);
		Assert.Equal(Color.white, Play.Get<Text>("Text_rA").color);
		play.Level("Arcade", "Hard", "moon_plane");
		Assert.Equal(8, Engine.loadedLevel);
		// Arcade Hard at location 8 is stored as 1, 2 and 8, and that location sets gravity to -1.
		Assert.Equal(new[] { 1, 2, 8 }, new[] { GameSettings.instance.gameMode, GameSettings.instance.difficultyLevel, GameSettings.instance.location });
		Assert.Equal(new Vector3(0, -1, 0), Physics.gravity);
	}

	[Fact]
	public void J02_LockedLocations()
	{
		// A locked location stays in the menu (level 0), shows the lock message and keeps its lock
		// visible. Unlocking everything and refreshing hides the lock, and the same click then
		// loads level 2.
		var play = new Play().Level("Tour", "Easy", "local_tourny_plane");
		Assert.Equal(0, Engine.loadedLevel);
		Assert.Equal("Location 2 is locked in Tour Easy", Play.Find("UnlockLocation").GetComponentInChildren<Text>().text);
		Assert.True(Play.Get<Renderer>("lock2").enabled);
		Menu().unlockAllLevels();
		Menu().UpdateUnlock();
		Assert.False(Play.Get<Renderer>("lock2").enabled);
		play.Run("click local_tourny_plane", "wait 0.1");
		Assert.Equal(2, Engine.loadedLevel);
	}

	[Fact]
	public void J02_Lock_presets_and_the_key_of_each_mode_and_difficulty()
	{
		var play = new Play("Skill Hard Location Unlocked=8;Arcade Easy Location Unlocked=2");
		play.Run("wait 0.2");
		Assert.False(bh.isLocked(1, 1, 0));
		Assert.True(bh.isLocked(1, 0, 0));
		Menu().setProLocks();
		// After `setProLocks`, an already higher unlock (Skill Hard at 8) is kept, and Tour Medium
		// is raised to 5. `resetLiteLocks` then lowers Skill Hard to 4.
		Assert.Equal(8, PlayerPrefs.GetInt("Skill Hard Location Unlocked"));
		Assert.Equal(5, PlayerPrefs.GetInt("Tour Medium Location Unlocked"));
		Assert.False(bh.isLocked(4, 0, 1));
		Assert.True(bh.isLocked(5, 0, 1));
		Menu().resetLiteLocks();
		Assert.Equal(4, PlayerPrefs.GetInt("Skill Hard Location Unlocked"));
		Menu().resetLocks();
		Assert.True(bh.isLocked(1, 2, 2));
		play.Level("Skill", "Medium", "local_tourny_plane");
		Assert.Equal("Location 2 is locked in Skill Medium", Play.Find("UnlockLocation").GetComponentInChildren<Text>().text);
		// With every lock reset, Skill Medium location 2 is refused with its message, and the
		// location 8 lock shows.
		Assert.True(Play.Get<Renderer>("lock8").enabled);
	}

	[Fact]
	public void J03_StepBackAndQuit()
	{
		var play = new Play();
		play.Run("wait 0.5", "click txt_Tour", "wait 2.5", "click txt_Easy", "wait 3");
		// The yaw steps back one page at a time: 160–180° on the location page, 80–96° after
		// Escape, and near 0° after Back. Only an Escape on the first page quits.
		Assert.InRange(Yaw(), 160, 180);
		play.Run("press Escape", "wait 3");
		Assert.InRange(Yaw(), 80, 96);
		play.Run("click Back", "wait 3");
		Assert.True(Yaw() < 8 || Yaw() > 352);
		Assert.False(Engine.quit);
		play.Run("press Escape");
		Assert.True(Engine.quit);
		Assert.True(Play.Logged("Application.Quit"));
	}

	[Fact]
	public void J03_Trophy_room_goes_back_by_its_GUI_button_and_a_zoom_is_cleared_by_Back()
	{
		var play = new Play();
		play.Run("wait 0.5", "click txt_Trophy", "wait 3", "click TrophyLevel1(Clone)");
		Assert.True(Play.Find("TrophyName").activeSelf);
		play.Run("click Back");
		Assert.Null(Play.Find("TrophyName"));
		// After Back clears the trophy zoom, a click at 1100,360 returns the camera near yaw 0.
		play.Run("wait 3", "click 1100 360", "wait 3");
		Assert.True(Yaw() < 8 || Yaw() > 352);
	}

	[Fact]
	public void J04_TrophyRoom()
	{
		var play = new Play();
		play.Run("wait 0.5", "click txt_Trophy", "wait 3");
		Assert.InRange(Yaw(), 240, 250);
		float alpha = Play.Get<TextMesh>("UniquesButton").color.a;
		play.Run("wait 0.1");
		// The uniques button's alpha must change within 0.1 s, so it is animating.
		Assert.NotEqual(alpha, Play.Get<TextMesh>("UniquesButton").color.a);
		play.Run("click TrophyLevel2(Clone)", "wait 0.1");
		Assert.Equal("Level2 Easy Trophy", Play.Find("TrophyName").GetComponentInChildren<Text>().text);
		Assert.Equal("Not achieved", Play.Find("TrophyDetails").GetComponentInChildren<Text>().text);
		Assert.Null(Play.Find("TrophyBuy"));
		// Clicking the same trophy again after it has been shown closes the details.
		play.Run("wait 2", "click TrophyLevel2(Clone)", "wait 3");
		Assert.Null(Play.Find("TrophyName"));
		play.Run("click GunsButton");
		Assert.Equal(1, PlayerPrefs.GetInt("ClickedGuns"));
		Assert.NotNull(Play.Find("Guns"));
		Assert.Null(Play.Find("Trophies"));
		// The horizontal axis moves between panels. Left from Guns stays on Guns, and right goes
		// to Trophies and then to Uniques, which replaces Guns.
		play.Run("wait 0.4", "axis Horizontal -1", "wait 0.4");
		Assert.NotNull(Play.Find("Guns"));
		play.Run("axis Horizontal 1", "wait 0.4");
		Assert.NotNull(Play.Find("Trophies"));
		play.Run("axis Horizontal 1");
		Assert.NotNull(Play.Find("Uniques"));
		Assert.Null(Play.Find("Guns"));
	}

	[Fact]
	public void J05_BuyAndPickAGun()
	{
		var play = new Play();
		play.Run("wait 0.5", "click txt_Trophy", "wait 3", "click GunsButton", "click Gun1", "wait 0.1");
		// With the default 10000 balance, buying the $5,000 gun leaves 5000, marks it owned and
		// offers it for selection.
		Assert.Equal("Buy for: $5,000", Play.Find("TrophyBuy").GetComponentInChildren<Text>().text);
		play.Run("click TrophyBuy");
		Assert.Equal(5000, PlayerPrefs.GetInt("gameMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("Beretta 686 owned"));
		Assert.Equal("Pick Me", Play.Find("GunSelector").GetComponentInChildren<Text>().text);
		play.Run("click SelectGun1", "wait 2", "click Gun1", "wait 3", "press Escape", "wait 3");
		Assert.Equal("Beretta 686", PlayerPrefs.GetString("Selected Gun", ""));
		play.Level();
		Assert.True(Play.Logged("Found Beretta 686"));
		// Selecting the gun stores its name. The next level logs finding it, uses its angle offset
		// of 0.75, and has no gun spot object.
		Assert.Equal(0.75f, Shotgun.gunOffsetAngle, 3);
		Assert.Null(Play.Find("GunSpot"));
	}

	[Fact]
	public void J05_A_gun_is_not_bought_without_the_money_and_ownership_is_read_back()
	{
		var play = new Play("Beretta 686 owned=1");
		// With only the first gun preset as owned, buying the second gun must leave the money at
		// 10000 and the gun unowned, and its buy button stays.
		play.Run("wait 0.5", "click txt_Trophy", "wait 3", "click GunsButton", "click Gun2", "wait 0.1", "click TrophyBuy");
		Assert.Equal(10000, PlayerPrefs.GetInt("gameMoney"));
		Assert.Equal(0, PlayerPrefs.GetInt("Benelli Super Black Eagle owned"));
		Assert.NotNull(Play.Find("TrophyBuy"));
		play.Run("wait 2", "click Gun2", "wait 3", "click Gun1", "wait 0.1");
		Assert.Null(Play.Find("TrophyBuy"));
		Assert.Equal("Pick Me", Play.Find("GunSelector").GetComponentInChildren<Text>().text);
		// The owned first gun offers "Pick Me" and no buy button. Gun0, the default selection,
		// reads "Selected".
		play.Run("wait 2", "click Gun1", "wait 3", "click Gun0", "wait 0.1");
		Assert.Equal("Selected", Play.Find("GunSelector").GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void J06_TrophyCase()
	{
		// Stored trophy values 1, 2 and 3 read as gold, silver and bronze, and a missing one as
		// not achieved. There are 24 trophies, matching eight levels by the three difficulties
		// named in these checks.
		var play = new Play("Level1EasyTrophy=1;Level2MedTrophy=2;Level3HardTrophy=3;Unique1=2");
		play.Run("wait 0.2");
		var trophies = Play.Find("Trophies").GetComponentsInChildren<TrophyDetails>();
		Assert.Equal(24, trophies.Length);
		string Details(string name) => trophies.Single(t => t.trophyName == name).trophyDetails;
		Material Skeet(string name) => trophies.Single(t => t.trophyName == name).transform.Find("Skeet").GetComponent<Renderer>().sharedMaterial;
		Assert.Equal("Gold achieved", Details("Level1 Easy Trophy"));
		Assert.Equal("Silver achieved", Details("Level2 Medium Trophy"));
		Assert.Equal("Bronze achieved", Details("Level3 Hard Trophy"));
		Assert.Equal("Not achieved", Details("Level1 Medium Trophy"));
		Assert.Equal("gold", Skeet("Level1 Easy Trophy").name);
		Assert.Equal("phantom", Skeet("Level8 Hard Trophy").name);
		Transform uniques = Play.Find("TrophyRoom").transform.Find("Uniques");
		Assert.Equal("Collected: 2", uniques.Find("Unique1").GetComponent<TrophyDetails>().trophyDetails);
		Assert.Equal("Collected: 0", uniques.Find("Unique0").GetComponent<TrophyDetails>().trophyDetails);
		// Uncollected uniques and unwon trophies show the phantom material, and a collected unique
		// shows another material.
		Assert.Equal("phantom", uniques.Find("Unique0/Body").GetComponent<Renderer>().sharedMaterial.name);
		Assert.NotEqual("phantom", uniques.Find("Unique1/Body").GetComponent<Renderer>().sharedMaterial.name);
		Play.Get<trophyCase>("TrophyRoom").RemoveUniques();
		Assert.Equal(0, PlayerPrefs.GetInt("Unique1", -1));
	}

	[Fact]
	public void J07_OtherMenuAndEditions()
	{
		var play = new Play();
		// All three planes are clicked, and each must log its effect: opening the social page, the
		// achievements view and the leaderboards. The GUI also draws a "Medium" label.
		play.Run("wait 0.5", "click txt_Trophy", "wait 3", "click like_plane", "click achievements_plane", "click leaderboard_plane", "wait 0.1");
		Assert.True(Play.Logged("OpenURL https://www.facebook.com/TelleRenApps"));
		Assert.True(Play.Logged("Plugin showAchievements"));
		Assert.True(Play.Logged("Plugin showLeaderBoards"));
		Assert.Contains(GUI.drawn, d => d.StartsWith("label \"Medium\""));
		play.Run("click 1200 360", "wait 0.1");
		Assert.Equal("$10,000", Play.Get<Text>("GameMoney").text);
		Assert.Null(Play.Find("ButtonPro"));
		// The GoPro button exists only after the platform enables GoPro, and clicking it opens the
		// store page.
		play.Run("platform GoProEnable", "click ButtonPro");
		Assert.True(Play.Logged("OpenURL https://play.google.com/store/apps/details?id=ca.telleren.clayhunter2"));
		Menu().TVSetActive();
		Assert.Null(Play.Get<EventSystem>("EventSystem").currentSelectedGameObject);
		// `TVSetActive` selects nothing before any axis input. After an input and `GoProEnable`,
		// the selection is the buy-now button, and a later `TVSetActive` moves it to the 500000
		// button.
		play.Run("axis Vertical 1");
		Menu().GoProEnable();
		Assert.Equal(Play.Find("ButtonNow"), Play.Get<EventSystem>("EventSystem").currentSelectedGameObject);
		Menu().TVSetActive();
		Assert.Equal(Play.Find("Button_500000"), Play.Get<EventSystem>("EventSystem").currentSelectedGameObject);
	}

	[Fact]
	public void J07_The_full_edition_shows_no_GoPro_button()
	{
		var play = new Play().Run("wait 0.1");
		StaticVars.liteMode = false;
		Menu().GoProEnable();
		Assert.Null(Play.Find("ButtonPro"));
	}

	[Fact]
	public void J08_MoneyAndAdsSettings()
	{
		var play = new Play("SkeetsHit=25");
		// With `SkeetsHit` at 25 and no saved money, the balance starts at 10250. A 500 purchase
		// brings it to 10750.
		Assert.Equal(10250, PlayerPrefs.GetInt("gameMoney"));
		Assert.NotNull(Play.Find("ButtonRemoveAds"));
		// The store's callbacks, as a paid purchase would run them.
		Play.Get<GameSettings>("Settings").PurchasedGameMoney(500);
		Play.Get<GameCenter>("Settings").ShowInterstitialAd();
		Play.Get<GameSettings>("Settings").PurchasedRemoveAds();
		Assert.Equal(10750, PlayerPrefs.GetInt("gameMoney"));
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAds", 1));
		Assert.True(Play.Logged("Plugin HideInventoryBanner2"));
		// Showing an interstitial ad after removing ads must not throw: no logged line may start
		// with "Exception".
		Assert.True(Play.Logged("Plugin HideGalaxyMapBanner"));
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void J08_Saved_money_and_a_saved_ads_choice_are_kept()
	{
		// A saved balance of 7 is kept even though `SkeetsHit` is 25. A saved `ShowAds` of 0 turns
		// ads off and hides the remove-ads button.
		var play = new Play("SkeetsHit=25;gameMoney=7;ShowAds=0");
		Assert.Equal(7, PlayerPrefs.GetInt("gameMoney"));
		Assert.False(StaticVars.showAds);
		Assert.Null(Play.Find("ButtonRemoveAds"));
		play.Level();
		Assert.Equal(1, Engine.loadedLevel);
	}
}
