// The host's scene layouts, built in code as the engine would load them: level 0 is the menu,
// levels 1 to 8 share one shooting layout whose level index is the location. Art is blank.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds the builders the engine runs by level index; each creates its scene's objects in code,
/// placing them and filling the scripts' fields as a scene file would.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index i is location i + 1, so Level(3) gives SceneStart the title Regionals.
	/// </summary>
	public static readonly string[] titles = { "Backyard", "Local Tourny", "Regionals", "Olympics", "Beach", "Canyon", "Mountain", "Moon" };
	/// <summary>
	/// In the same order as titles; plane i is tagged location(i + 1), so canyon_plane carries
	/// location6.
	/// </summary>
	static readonly string[] planes = { "backyard_plane", "local_tourny_plane", "regionals_plane", "olympics_plane", "beach_plane", "canyon_plane", "mountain_plane", "moon_plane" };

	/// <summary>
	/// Host's constructor calls this before Engine.LoadLevel(0), so slots 0 to 8 of Engine.levels
	/// are filled before any level loads.
	/// </summary>
	public static void Register()
	{
		Engine.levels[0] = Menu;
		for (int n = 1; n <= 8; n++)
		{
			// A for loop has one loop variable for all passes; capturing n itself would leave
			// every builder seeing its final value 9, so each pass copies it.
			int location = n;
			Engine.levels[n] = () => Level(location);
		}
	}

	/// <summary>
	/// Parenting passes false and the position is set afterwards, so the position is relative to
	/// parent, or to the world when parent is null.
	/// </summary>
	static GameObject Obj(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}
	/// <summary>
	/// Any asset type with a parameterless constructor works here, as GUISkin, Texture and
	/// AudioClip do below; the result carries a name and nothing else.
	/// </summary>
	static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };
	static Material Mat(string name) => new Material { name = name };
	/// <summary>A blank visible thing with a box collider, such as a sign's entry or a trophy.</summary>
	static GameObject Solid(string name, Transform parent, Vector3 localPosition, Vector3 size, string tag = "Untagged")
	{
		// The box collider's bounds centre is where Host.ScreenPoint projects the object for a
		// click by name; size is in the object's local units.
		GameObject go = Obj(name, parent, localPosition, tag);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}
	static GameObject Label(string name, Transform parent, Vector3 localPosition, string text, string tag = "Untagged")
	{
		// Every label is a clickable Solid of 3 by 0.8 by 0.2 with a TextMesh; Host's screen
		// listing prints its text while its renderer stays enabled.
		GameObject go = Solid(name, parent, localPosition, new Vector3(3, 0.8f, 0.2f), tag);
		go.AddComponent<TextMesh>().text = text;
		return go;
	}
	/// <summary>
	/// The RectTransform replaces the object's plain Transform, so it is added before SetParent,
	/// which then parents the rect.
	/// </summary>
	static GameObject Ui(string name, Transform parent, Vector2 size)
	{
		var go = new GameObject(name);
		go.AddComponent<RectTransform>().sizeDelta = size;
		go.transform.SetParent(parent, false);
		return go;
	}
	static Text UiText(string name, Transform parent, string text)
	{
		// Every text is 160 by 30; Host's screen listing skips empty texts, so ones made with ""
		// stay unlisted until a script fills them.
		Text t = Ui(name, parent, new Vector2(160, 30)).AddComponent<Text>();
		t.text = text;
		return t;
	}
	static GameObject UiButton(string name, Transform parent, string text)
	{
		// Host's click command invokes the first scene object with this name that has a Button, so
		// of two buttons sharing a name only the first found is reachable that way.
		GameObject go = Ui(name, parent, new Vector2(160, 40));
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		UiText("Text", go.transform, text);
		return go;
	}
	/// <summary>Links a UI button's click to the script's handler, as the scene does.</summary>
	static void OnClick(GameObject button, Action handler) => button.GetComponent<Button>().onClick.AddListener(handler);
	/// <summary>A menu face: the point 10 units from the camera at this yaw, turned the same way.</summary>
	static GameObject Face(string name, float yaw)
	{
		// Yaw 0 puts the face at (0, 1, 10) and yaw 88 at about (9.99, 1, 0.35); the menu camera
		// at (0, 1, 0) sees each face level with it and 10 units off.
		float r = yaw * Mathf.Deg2Rad;
		GameObject go = Obj(name, null, new Vector3(Mathf.Sin(r) * 10, 1, Mathf.Cos(r) * 10));
		// After this turn local +z points away from the camera, so children at negative z, such as
		// the lock overlays and loading texts, sit in front of what they cover.
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return go;
	}
	/// <summary>
	/// Menu and every level build this same Settings object; each passes its own hidden ads button,
	/// which GameSettings keeps as removeAdsButton.
	/// </summary>
	static GameObject Settings(Button removeAdsButton)
	{
		var settings = new GameObject("Settings");
		settings.AddComponent<GameSettings>().removeAdsButton = removeAdsButton;
		settings.AddComponent<GameCenter>();
		Scoreoid scoreoid = settings.AddComponent<Scoreoid>();
		// The engine gives a string field the empty string, not null.
		scoreoid.username = Social.signInName ?? "";
		scoreoid.customSkin = scoreoid.customSkinSmall = scoreoid.customSkinTiny = Art<GUISkin>("skin");
		scoreoid.loginTex = Art<Texture>("login");
		scoreoid.buttonUp = Art<Texture>("up");
		scoreoid.buttonDown = Art<Texture>("down");
		scoreoid.achieveTex = Art<Texture>("badge");
		scoreoid.achieveTexLg = Art<Texture>("badgeLarge");
		scoreoid.curseSound = Art<AudioClip>("curse");
		settings.AddComponent<AudioSource>();
		settings.AddComponent<PlatformPlugin>();
		return settings;
	}

	/// <summary>
	/// Level 0: the UI canvas and Settings, then the camera carrying MenuBehaviour, then four faces
	/// around the camera, each linked into MenuBehaviour's fields as it is built.
	/// </summary>
	public static void Menu()
	{
		// Menu and Level each make their own Messenger object; TurnManager reaches one through
		// Messenger.instance when its Start runs.
		new GameObject("Messenger").AddComponent<Messenger>();
		var canvas = Ui("Canvas", null, new Vector2(Screen.width, Screen.height));
		GameObject money = UiButton("Button_500000", canvas.transform, "$500,000");
		UiText("Text_M", money.transform, "Buy money");
		GameObject ads = UiButton("ButtonRemoveAds", canvas.transform, "Remove ads");
		// The ads button's highlight label stays on the canvas, where Find sees it with the button hidden.
		UiText("Text_rA", canvas.transform, "");
		// Hidden only after its label is placed; Settings below still gets its Button through the
		// reference.
		ads.SetActive(false);
		Settings(ads.GetComponent<Button>());
		new GameObject("EventSystem").AddComponent<EventSystem>();

		// The MainCamera tag is what lets Camera.main, and so Host.View, find this camera in the
		// menu.
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 1, 0), "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		MenuBehaviour menu = cam.AddComponent<MenuBehaviour>();
		menu.clickSound = Art<AudioClip>("click");
		menu.cashSound = Art<AudioClip>("cash");
		menu.rightBackButtonTexture = Art<Texture>("backRight");
		menu.leftBackButtonTexture = Art<Texture>("backLeft");
		// Empty at first, so the screen listing shows no money until a script writes it.
		menu.gameMoney = UiText("GameMoney", canvas.transform, "");

		GameObject pro = UiButton("ButtonPro", canvas.transform, "Go Pro");
		o goPro = pro.AddComponent<o>();
		// The Go Pro button and its Now child both run the same component's GoPro handler, so
		// either click does the same.
		OnClick(pro, goPro.GoPro);
		OnClick(UiButton("ButtonNow", pro.transform, "Now"), goPro.GoPro);

		// Main face (yaw 0): modes.
		GameObject sign = menu.Sign = Face("Sign", 0);
		// Names and texts differ: a click by name on txt_GoPro reaches the label showing Skill,
		// and txt_Speed_Skeet shows Arcade; the tags gameMode1 to gameMode4 follow neither.
		Label("txt_GoPro", sign.transform, new Vector3(0, 1.5f, 0), "Skill", "gameMode4");
		Label("txt_Speed_Skeet", sign.transform, new Vector3(0, 0.5f, 0), "Arcade", "gameMode2");
		Label("txt_Tour", sign.transform, new Vector3(0, -0.5f, 0), "Tour", "gameMode1");
		Label("txt_Trophy", sign.transform, new Vector3(0, -1.5f, 0), "Trophies", "gameMode3");
		// It has a renderer but no collider, so Host.ScreenPoint projects its transform position
		// rather than a bounds centre.
		Obj("Sign_board_pro", sign.transform, new Vector3(0, 0, 0.3f)).AddComponent<MeshRenderer>();
		GameObject[] loading = new GameObject[4];
		// The four texts share one spot and each starts with an enabled renderer, so the screen
		// listing shows Loading... four times unless scripts disable them.
		for (int i = 0; i < 4; i++)
		{
			loading[i] = Obj("loc" + (i + 1) + "LoadingTxt", sign.transform, new Vector3(0, -2.5f, -0.5f));
			loading[i].AddComponent<MeshRenderer>();
			loading[i].AddComponent<TextMesh>().text = "Loading...";
		}
		menu.loc1LoadingTxt = loading[0];
		menu.loc2LoadingTxt = loading[1];
		menu.loc3LoadingTxt = loading[2];
		menu.loc4LoadingTxt = loading[3];

		// Difficulty face (yaw 88).
		GameObject sign2 = menu.Sign2 = Face("Sign2", 88);
		Label("txt_Easy", sign2.transform, new Vector3(0, 1, 0), "Easy", "difficulty1");
		Label("txt_Medium", sign2.transform, new Vector3(0, 0, 0), "Medium", "difficulty2");
		Label("txt_Hard", sign2.transform, new Vector3(0, -1, 0), "Hard", "difficulty3");
		// Several faces hold an object named Back; Host.ScreenPoint returns the first one that
		// projects in front of the camera and inside the screen, so which Back a click reaches
		// depends on where the camera points.
		Solid("Back", sign2.transform, new Vector3(-3.5f, -2, 0), Vector3.one, "Back");

		// Location face (yaw 170): eight planes, and the lock overlays of locations 2 to 8.
		GameObject sign3 = menu.Sign3 = Face("Sign3", 170);
		// Seven entries for locations 2 to 8, as location 1 has no lock: locs[0] holds lock2 and
		// locs[6] holds lock8.
		menu.locs = new GameObject[7];
		for (int i = 0; i < 8; i++)
		{
			// i % 4 picks the column x -3, -1, 1 or 3 and i < 4 the row; i = 5 puts canyon_plane
			// at (-1, -0.5).
			Vector3 at = new Vector3(-3 + (i % 4) * 2, i < 4 ? 1 : -0.5f, 0);
			Solid(planes[i], sign3.transform, at, new Vector3(1.8f, 1.2f, 0.2f), "location" + (i + 1));
			if (i > 0)
			{
				// Same x and y as its plane, 0.2 nearer the camera, with a renderer and no
				// collider.
				menu.locs[i - 1] = Obj("lock" + (i + 1), sign3.transform, at + new Vector3(0, 0, -0.2f));
				menu.locs[i - 1].AddComponent<MeshRenderer>();
			}
		}
		Solid("Back", sign3.transform, new Vector3(-3.5f, -2, 0), Vector3.one, "Back");

		// Trophy room (yaw -115): the other sign, which the controller walks on this face and whose right
		// back button closes the leaderboard; trophies, unique items and guns, with their set buttons.
		GameObject room = Face("TrophyRoom", -115);
		// This Back sits lower right at (4, -2.5), unlike the others at (-3.5, -2).
		Solid("Back", room.transform, new Vector3(4, -2.5f, 0), Vector3.one, "Back");
		// Sign4 sits at the room's left; its three planes stack at y 1, 0 and -1 and are tagged
		// achievements, like and leaderboard.
		GameObject other = menu.Sign4 = Obj("Sign4", room.transform, new Vector3(-5.5f, -1, 0));
		Solid("achievements_plane", other.transform, new Vector3(0, 1, 0), new Vector3(2, 0.8f, 0.2f), "achievements");
		Solid("like_plane", other.transform, new Vector3(0, 0, 0), new Vector3(2, 0.8f, 0.2f), "like");
		Solid("leaderboard_plane", other.transform, new Vector3(0, -1, 0), new Vector3(2, 0.8f, 0.2f), "leaderboard");
		// Only the uniques and guns labels are stored on the menu; the trophies label is reachable
		// only by name or tag.
		Label("TrophiesButton", room.transform, new Vector3(-3, 2.5f, 0), "Trophies", "trophies");
		menu.uniquesButton = Label("UniquesButton", room.transform, new Vector3(0, 2.5f, 0), "Uniques", "uniques");
		menu.gunsButton = Label("GunsButton", room.transform, new Vector3(3, 2.5f, 0), "Guns", "guns");
		trophyCase tc = room.AddComponent<trophyCase>();
		tc.phantomMaterial = Mat("phantom");
		tc.goldMaterial = Mat("gold");
		tc.silverMaterial = Mat("silver");
		tc.bronzeMaterial = Mat("bronze");
		// One object serves as both the menu's trophies set and trophyCase's trophy parent.
		menu.trophies = tc.trophyParent = Obj("Trophies", room.transform, Vector3.zero);
		string[] diffs = { "Easy", "Med", "Hard" };
		// Reflection finds fields by built name: level 3 sets trophyPrefabLevel3 and
		// trophyContainerLevel3Easy, Med and Hard; a missing field makes GetField return null and
		// SetValue throw.
		for (int level = 1; level <= 8; level++)
		{
			GameObject prefab = Engine.Prefab(Solid("TrophyLevel" + level, null, Vector3.zero, new Vector3(0.3f, 0.5f, 0.3f), "zoomable"));
			prefab.AddComponent<TrophyDetails>();
			Obj("Skeet", prefab.transform, new Vector3(0, 0.3f, 0)).AddComponent<MeshRenderer>();
			Obj("TrophyHandle", prefab.transform, Vector3.zero).AddComponent<MeshRenderer>();
			typeof(trophyCase).GetField("trophyPrefabLevel" + level).SetValue(tc, prefab);
			// Containers form a grid: x is -3.5 plus 0.8 per level and y falls 0.8 per difficulty,
			// so level 3 Med lands at (-1.1, 0.2).
			for (int d = 0; d < 3; d++)
				typeof(trophyCase).GetField("trophyContainerLevel" + level + diffs[d]).SetValue(tc,
					Obj("Container" + level + diffs[d], room.transform, new Vector3(-3.5f + level * 0.8f, 1 - d * 0.8f, 0)));
		}
		// The same object is the menu's uniques set and trophyCase's uniques parent; its three
		// items sit at x -2, 0 and 2.
		GameObject uniques = menu.uniques = tc.uniquesParent = Obj("Uniques", room.transform, Vector3.zero);
		for (int i = 0; i < 3; i++)
		{
			GameObject item = Solid("Unique" + i, uniques.transform, new Vector3(-2 + i * 2, 0, 0), new Vector3(0.6f, 0.6f, 0.6f), "zoomable");
			item.AddComponent<TrophyDetails>().trophyName = "Unique item " + (i + 1);
			Obj("Body", item.transform, Vector3.zero).AddComponent<MeshRenderer>();
		}
		// Hidden only after its items are built; the guns set below is treated the same way.
		uniques.SetActive(false);
		GameObject guns = menu.guns = Obj("Guns", room.transform, Vector3.zero);
		string[] gunNames = { "Browning B15 Grade 9", "Beretta 686", "Benelli Super Black Eagle" };
		// Paired with gunNames by index; free is false for all three, including the first at cost
		// 0.
		int[] costs = { 0, 5000, 50000 };
		for (int i = 0; i < 3; i++)
		{
			TrophyDetails gun = Solid("Gun" + i, guns.transform, new Vector3(-2 + i * 2, 0, 0), new Vector3(1.5f, 0.3f, 0.3f), "zoomable").AddComponent<TrophyDetails>();
			gun.trophyName = gunNames[i];
			gun.trophyDetails = "A " + gunNames[i];
			gun.free = false;
			gun.cost = costs[i];
		}
		guns.SetActive(false);

		// Panels of the trophy room and the unlock overlay.
		menu.trophyName = UiButton("TrophyName", canvas.transform, "");
		menu.trophyBuy = UiButton("TrophyBuy", canvas.transform, "");
		// Only the buy panel gets a handler; the name and details panels are buttons with no
		// listener linked here.
		OnClick(menu.trophyBuy, menu.BuyGun);
		menu.trophyDetails = UiButton("TrophyDetails", canvas.transform, "");
		menu.gunSelector = UiButton("GunSelector", canvas.transform, "");
		for (int i = 0; i < 3; i++)
		{
			GameObject select = UiButton("SelectGun" + i, menu.gunSelector.transform, gunNames[i]);
			// Each select button carries its own GunSelector, whose SelectGun answers that
			// button's click.
			OnClick(select, select.AddComponent<GunSelector>().SelectGun);
		}
		menu.trophyBuy.transform.localPosition = new Vector3(300, 200, 0);
		// Hidden only after their handlers and children are in place.
		foreach (GameObject panel in new[] { menu.trophyName, menu.trophyBuy, menu.trophyDetails, menu.gunSelector }) panel.SetActive(false);
		menu.moneyButton = money;
		menu.adsButton = ads;
		// The unlock overlay carries a bh component; its Unlock now child gets no click handler
		// here.
		GameObject unlock = menu.unlockLocation = UiButton("UnlockLocation", canvas.transform, "");
		unlock.AddComponent<bh>();
		UiButton("ButtonUnlockNow", unlock.transform, "Unlock now");

		// Scenery.
		GameObject leader = Obj("LeaderButton", null, new Vector3(0.9f, 0.1f, 0));
		// GUITexture positions are viewport fractions, so (0.9, 0.1) is near the lower right; the
		// inset centres an 80 by 80 rectangle on it.
		leader.AddComponent<GUITexture>().pixelInset = new Rect(-40, -40, 80, 80);
		leader.AddComponent<LeaderHandler>().msg = "showLeaderBoards";
	}

	/// <summary>A target-like prefab: tag Target on layer 8, a sphere collider, a rigidbody and a life span.</summary>
	static Transform Flying(string name, float life, string tag = "Target", int layer = 8)
	{
		// Host.Aim turns the camera to objects tagged Target or Bomb on layer 8 with a Rigidbody,
		// so with these defaults every prefab made here qualifies.
		var go = new GameObject(name) { tag = tag, layer = layer };
		go.AddComponent<SphereCollider>().radius = 0.6f;
		go.AddComponent<Rigidbody>();
		go.AddComponent<Temporary>().life = life;
		GameObject body = Obj("Body", go.transform, Vector3.zero);
		body.AddComponent<MeshRenderer>();
		body.AddComponent<FixedJoint>();
		body.AddComponent<BoxCollider>().enabled = false;
		// Returned as a Transform, the type SkeetShot's prefab fields take.
		return Engine.Prefab(go).transform;
	}
	/// <summary>
	/// An effect is an object with a life span and no renderer.
	/// </summary>
	static Transform Effect(string name, float life)
	{
		var go = new GameObject(name);
		go.AddComponent<Temporary>().life = life;
		return Engine.Prefab(go).transform;
	}

	/// <summary>
	/// Every location shares this layout; location, 1 to 8, only picks the title given to
	/// SceneStart.
	/// </summary>
	public static void Level(int location)
	{
		new GameObject("Messenger").AddComponent<Messenger>();
		GameObject canvas = Ui("InGameCanvas", null, new Vector2(Screen.width, Screen.height));
		// Far below the ground, out of the line of fire: the unique items shown on it keep their colliders.
		canvas.transform.position = new Vector3(0, -10000, 0);
		// The level has its own hidden ads button and Settings, as the menu does.
		GameObject ads = UiButton("ButtonRemoveAds", canvas.transform, "Remove ads");
		ads.SetActive(false);
		Settings(ads.GetComponent<Button>());

		// The shooter: Gameplay moves the rig between stations; the camera aims and fires.
		GameObject rig = Obj("Gameplay", null, new Vector3(0, 0, 4));
		rig.AddComponent<Gameplay>();
		// The camera starts at world (0, 1.6, 4); it has no MainCamera tag, so Host.View falls
		// back to the GyroCam's camera here.
		GameObject cam = Obj("ShootingCamera", rig.transform, new Vector3(0, 1.6f, 0));
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		GyroCam gyro = cam.AddComponent<GyroCam>();
		gyro.customSkin = Art<GUISkin>("skin");
		gyro.centerButtonTexture = Art<Texture>("center");
		cam.AddComponent<CentreCamera>();

		Shotgun gun = cam.AddComponent<Shotgun>();
		GameObject pellet = Engine.Prefab(new GameObject("Pellet"));
		pellet.AddComponent<SphereCollider>().isTrigger = true;
		pellet.AddComponent<Rigidbody>().useGravity = false;
		// The pellet is a gravity-free trigger that lasts 1 second and has its own smoke prefab,
		// apart from the gun's smoke below.
		pellet.AddComponent<Shot>().smokePrefab = Effect("Smoke", 1);
		pellet.AddComponent<Temporary>().life = 1;
		gun.prefabPellet = pellet.transform;
		// Eight pellets of size 0.1 per shot, with spread 2 and speed 1500.
		gun.pelletNum = 8;
		gun.pelletSpread = 2;
		gun.pelletSize = 0.1f;
		gun.pelletSpeed = 1500;
		gun.smokePrefab = Effect("Smoke", 1);
		// Each named field gets a blank clip of the same name; a name that isn't a Shotgun field
		// makes GetField return null and SetValue throw.
		foreach (string clip in new[] { "shotgunFire", "dryShot", "reloadSound", "bombSound", "shrinkSound", "duckSound", "slowTimeSound", "bubbleSound", "curseSound", "healthUp" })
			typeof(Shotgun).GetField(clip).SetValue(gun, Art<AudioClip>(clip));
		GameObject skillCam = Engine.Prefab(new GameObject("SkillCam"));
		skillCam.AddComponent<Camera>();
		skillCam.AddComponent<FlareLayer>();
		skillCam.AddComponent<GUILayer>();
		// The skill camera is a prefab whose SkillShotAnimation has slowTimeScale 0.25.
		skillCam.AddComponent<SkillShotAnimation>().slowTimeScale = 0.25f;
		gun.skillCam = skillCam.transform;
		GameObject frags = new GameObject("SkeetFrags");
		frags.AddComponent<Rigidbody>();
		frags.AddComponent<Temporary>().life = 3;
		for (int i = 0; i < 3; i++)
		{
			// Three shards at x -0.2, 0 and 0.2, tagged fragment, each with its own rigidbody and
			// small collider.
			GameObject shard = Obj("Shard" + i, frags.transform, new Vector3(i * 0.2f - 0.2f, 0, 0), "fragment");
			shard.AddComponent<Rigidbody>();
			shard.AddComponent<MeshRenderer>();
			shard.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.05f, 0.1f);
		}
		gun.skeetFrags = Engine.Prefab(frags).transform;
		GameObject detail = Engine.Prefab(new GameObject("SkeetDetailFrags"));
		detail.AddComponent<Rigidbody>();
		detail.AddComponent<Temporary>().life = 2;
		detail.AddComponent<ParticleSystemRenderer>();
		gun.skeetDetailFrags = detail.transform;

		SkeetShot skeet = cam.AddComponent<SkeetShot>();
		skeet.cam = cam.GetComponent<Camera>();
		skeet.projTex = Art<Texture>("indicator");
		// Each flying prefab lives 5 seconds, the same as flightTime below.
		skeet.prefabSkeetEasy = Flying("SkeetEasy", 5);
		skeet.prefabSkeetMedium = Flying("SkeetMedium", 5);
		skeet.prefabSkeetHard = Flying("SkeetHard", 5);
		skeet.bubblePrefab = Flying("Bubble", 5);
		skeet.duckPrefab = Flying("Duck", 5);
		skeet.slowTimePrefab = Flying("SlowTime", 5);
		skeet.prefabHealth = Flying("Health", 5);
		// Tagged Bomb but on layer 8, so Host.Aim picks it as well; scaled by 3, its 0.1 collider
		// has world radius 0.3 against 0.6 for the others.
		Transform bomb = skeet.prefabBomb = Flying("Bomb", 5, "Bomb");
		bomb.GetComponent<SphereCollider>().radius = 0.1f;
		bomb.localScale = new Vector3(3, 3, 3);
		bomb.gameObject.AddComponent<MeshRenderer>();
		Bomb blast = bomb.gameObject.AddComponent<Bomb>();
		blast.smokePrefab = Effect("Smoke", 1);
		blast.exploPrefab = Effect("Explosion", 1);
		skeet.uniqueArray = new Transform[3];
		// Three unique prefabs, matching the three slots of the unique panel below.
		for (int i = 0; i < 3; i++) skeet.uniqueArray[i] = Flying("UniqueItem" + i, 5);
		skeet.uniqueHitSound = Art<AudioClip>("unique");
		skeet.specialActivated = Art<AudioClip>("special");
		skeet.pullSound = Art<AudioClip>("pull");
		skeet.canvas = canvas;
		skeet.pullSpeed = 600;
		skeet.delayForTower1 = 2;
		skeet.delayForTowerEasy = 1;
		skeet.delayForTowerMedium = 0.6f;
		skeet.delayForTowerHard = 0.3f;
		// Both starts lie 16 units ahead of the camera's start at z 4 and mirror each other across
		// x = 0, as do pullDir and pullDir2; the skill directions add -0.2 in z, back toward the
		// camera.
		skeet.skeetStart = new Vector3(-12, 3, 20);
		skeet.skeetStart2 = new Vector3(12, 1, 20);
		skeet.pullDir = new Vector3(1, 0.5f, 0);
		skeet.pullDir2 = new Vector3(-1, 0.5f, 0);
		skeet.pullDirSkill1 = new Vector3(1, 0.7f, -0.2f);
		skeet.pullDirSkill2 = new Vector3(-1, 0.7f, -0.2f);
		skeet.skeetSpreadSkill = 3;
		skeet.launchPosNumber = 2;
		skeet.flightTime = 5;
		GameObject panel = skeet.uniquePanel = Ui("UniquePanel", canvas.transform, new Vector2(300, 100));
		// Each slot holds a Count text starting at "?".
		for (int i = 0; i < 3; i++) UiText("Count", Ui("Slot" + i, panel.transform, new Vector2(100, 100)).transform, "?");
		panel.SetActive(false);

		Score score = cam.AddComponent<Score>();
		// The score flash is a UI prefab with a sound source and a one-second life span.
		GameObject flash = Engine.Prefab(Ui("ScoreFlashPrefab", null, new Vector2(100, 40)));
		flash.AddComponent<AudioSource>();
		flash.AddComponent<Temporary>().life = 1;
		UiText("Text", flash.transform, "");
		score.scoreFlash = flash.transform;
		score.rewardSound = Art<AudioClip>("reward");
		score.streakIncreaseSound = Art<AudioClip>("streakUp");
		score.streakLostSound = Art<AudioClip>("streakLost");

		// The gun: GunSetup swaps the placeholder for the selected gun.
		GameObject holder = Obj("Gun", cam.transform, new Vector3(0.3f, -0.3f, 0.8f));
		Kickback kick = holder.AddComponent<Kickback>();
		GameObject shell = Obj("ShellEject", holder.transform, Vector3.zero);
		shell.AddComponent<Rigidbody>();
		shell.AddComponent<MeshRenderer>();
		kick.shellEject = shell.transform;
		holder.AddComponent<ReloadAnimate>();
		GunSetup setup = holder.AddComponent<GunSetup>();
		setup.gunSpot = Obj("GunSpot", holder.transform, Vector3.zero).transform;
		// Same names in the same order as the menu's gun list, so index i names one gun in both
		// scenes.
		string[] gunNames = { "Browning B15 Grade 9", "Beretta 686", "Benelli Super Black Eagle" };
		setup.guns = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject model = Engine.Prefab(new GameObject("GunModel" + i));
			model.AddComponent<MeshRenderer>();
			model.AddComponent<TrophyDetails>().trophyName = gunNames[i];
			// Accuracy rises with index: 3, 4 and 5.
			model.AddComponent<GunProperties>().gunAccuracy = 3 + i;
			setup.guns[i] = model;
		}

		new GameObject("TurnManager").AddComponent<TurnManager>();
		// Location 1 gives Backyard, location 8 Moon.
		new GameObject("SceneStart").AddComponent<SceneStart>().title = titles[location - 1];
		GameObject text = new GameObject("TitleText");
		text.AddComponent<GUIText>();
		text.AddComponent<GUITexture>();
		// Fade's Awake makes Fade.use point at the last Fade woken, which TextFade reads to reach
		// the fader here.
		text.AddComponent<TextFade>();
		text.AddComponent<Fade>();
		Obj("Icon", text.transform, Vector3.zero).AddComponent<GUITexture>();

		// The in-game canvas.
		UiText("Text", Ui("ScoreStreak", canvas.transform, new Vector2(100, 40)).AddComponent<Image>().transform, "X1");
		GameObject scoreText = Ui("ScoreText", canvas.transform, new Vector2(200, 60));
		UiText("Text", scoreText.transform, "Score: 0");
		UiText("Text2", scoreText.transform, "");
		// ScoreText and ScoreText2 both hold a child named Text2, so a search by that name can
		// find either.
		UiText("Text2", Ui("ScoreText2", canvas.transform, new Vector2(200, 30)).transform, "");
		Ui("ScoreFlash", canvas.transform, new Vector2(100, 40));
		foreach (string bar in new[] { "RapidBar", "SlowBar", "ScatterBar", "SpecialBar" }) Ui(bar, canvas.transform, new Vector2(200, 10));
		GameObject pull = UiButton("ButtonPull", canvas.transform, "Pull");
		// The pull button hides itself before calling pullPressed; TurnManager's _SkeetDown sets
		// it active again once the next pull is ready.
		OnClick(pull, () => { pull.SetActive(false); skeet.pullPressed(); });
		OnClick(UiButton("ButtonBomb", canvas.transform, "Bomb"), skeet.launchBomb);
		BackButtonBehavior back = canvas.AddComponent<BackButtonBehavior>();
		// Pause and Resume both call PauseClick.
		OnClick(UiButton("ButtonPause", canvas.transform, "Pause"), back.PauseClick);
		OnClick(UiButton("ButtonResume", canvas.transform, "Resume"), back.PauseClick);
		// Quit gets no handler here.
		UiButton("ButtonQuit", canvas.transform, "Quit");
		GameObject gyroButton = UiButton("ButtonGyro", canvas.transform, "Gyro");
		// The gyro button carries its own GyroToggle, whose GyroClick answers its click.
		OnClick(gyroButton, gyroButton.AddComponent<GyroToggle>().GyroClick);
		back.clickSound = Art<AudioClip>("click");
		back.customSkin = back.customSkinSmall = back.customSkinTiny = Art<GUISkin>("skin");
		canvas.AddComponent<AudioSource>();
		GameObject cartridges = new GameObject("CartridgeViewer");
		foreach (string shellTag in new[] { "shell1", "shellEnd1", "shell2", "shellEnd2" })
			Obj(shellTag, cartridges.transform, Vector3.zero, shellTag).AddComponent<MeshRenderer>();

		GameObject ground = Obj("Ground", null, new Vector3(0, -1.5f, 0), "ground");
		// Ground at y -1.5 with a 1-unit-thick 400 by 400 box, so its top lies at y -1.
		ground.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
		ground.AddComponent<Splasher>().splash = Effect("Splash", 1);

		// Scenery.
		GameObject flag = Obj("Flag", null, new Vector3(-20, 5, 40));
		flag.AddComponent<Tilter>();
		flag.AddComponent<LookAtMe>();
		Obj("Windmill", null, new Vector3(20, 5, 40)).AddComponent<Spinner>();
		Animate boat = Obj("Boat", null, new Vector3(-30, 0, 60)).AddComponent<Animate>();
		// The boat starts at x -30 with a target at x 30 and an animationTime of 20.
		boat.targetPos = new Vector3(30, 0, 60);
		boat.animationTime = 20;
		Obj("Crowd", null, new Vector3(0, 0, -10)).AddComponent<ISeeYou>();
		GameObject intro = new GameObject("Intro");
		intro.AddComponent<Animator>();
		intro.AddComponent<Intro>();
		GameObject firework = new GameObject("Firework");
		firework.AddComponent<ParticleSystem>();
		firework.AddComponent<FireworkColor>().colors = new[] { Color.red, Color.green, Color.blue };
		new GameObject("Player").AddComponent<Player>();
		new GameObject("RetrieveGameSettings").AddComponent<RetrieveGameSettings>();
	}
}
