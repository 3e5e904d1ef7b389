/*
 * Runs a 3D main menu in which the camera turns between signs for game mode, difficulty, location
 * and a trophy shelf, and either a mouse or touch raycast or joystick and keyboard input picks the
 * items. Each frame Update moves one highlight index per sign from the vertical axis and recolours
 * the sign texts. On a click or Submit it acts on the hit collider's tag or on those indices,
 * setting rotateMenu, gameMode and difficulty and constructing message objects. rotateMenuFunction
 * then eases the camera toward the yaw chosen by rotateMenu. Clicking a zoomable trophy swaps in a
 * look-at rotation and a narrower field of view until ClearZoom restores it. Location unlock
 * progress lives in nine PlayerPrefs keys, one per mode and difficulty, written by the lock
 * methods; SetupUnlock pauses the menu and hands a locked location to an overlay object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

// Central menu behaviour script
[System.Serializable]
public class MenuBehaviour : MonoBehaviour {

	public GUIStyle buttonStyle;
	public GameObject modeSettings;

	// Used for camera rotation
	public float rotationSpeed = 1.6f;
	/// <summary>
	/// Entry i stands for location i+1. InitLocationLocks shows its renderer while bh.isLocked
	/// reports that location locked for the current mode and difficulty, and hides it otherwise.
	/// </summary>
	public GameObject[] locs;

	// SFX
	public AudioClip clickSound;

	/// <summary>
	/// Played only by BuyGun, and only when a purchase goes through.
	/// </summary>
	public AudioClip cashSound;

	// Load screen text overlays
	public GameObject loc1LoadingTxt;
	public GameObject loc2LoadingTxt;
	public GameObject loc3LoadingTxt;
	public GameObject loc4LoadingTxt;

	// GUI textures
	public Texture rightBackButtonTexture;
	public Texture leftBackButtonTexture;

	// Trophy parent objects
	public GameObject trophies;
	/// <summary>
	/// ToggleTrophies keeps exactly one of trophies, uniques and guns active at a time.
	/// </summary>
	public GameObject uniques;
	public GameObject guns;

	public Transform[] uniqueArray;

	// Menu signs
	public GameObject Sign;
	/// <summary>
	/// Each sign is recoloured from its own index every frame: Sign from menuChoice, Sign2 from
	/// menuArcadeChoice, Sign3 from menuLocationChoice and Sign4 from menuOtherChoice.
	/// </summary>
	public GameObject Sign2;
	public GameObject Sign3;
	public GameObject Sign4;

	// Buttons to click as indicators to player where to go
	public GameObject uniquesButton;
	/// <summary>
	/// While the ClickedUniques or ClickedGuns pref is 0, Update pulses the alpha of these texts.
	/// Clicking them stores the flag and sets alpha back to 1, which stops the pulsing for good.
	/// </summary>
	public GameObject gunsButton;

	/// <summary>
	/// Unity never serializes static fields, so this value comes only from the initializer.
	/// unlockAllLevels writes it into every unlock key.
	/// </summary>
	[System.NonSerialized]
	public static int numLocations = 8;
	[System.NonSerialized]
	public static int numLiteLocations = 8;

	

	public bool menuActive;
	/// <summary>
	/// Gates all sign navigation and all click handling in Update. It starts false, so nothing
	/// responds until EnableMenu runs. SetupUnlock clears it while the unlock overlay is open.
	/// </summary>
	public bool menuEnable = false;


	/// <summary>
	/// Looked up by name in Start. The SendMessage uses DontRequireReceiver, so the call goes
	/// through without error even if nothing handles HideSmartBanner.
	/// </summary>
	private GameObject settingsObj;

	/// <summary>
	/// GameObject.Find sees only active objects, so Start has to cache this before deactivating it.
	/// GoProEnable then reactivates it through the cached reference.
	/// </summary>
	private GameObject goProObj;
	/// <summary>
	/// When menuChoice is 5 or 6, these are made the EventSystem selection, so a Submit reaches
	/// them through the UI event system rather than the raycast path.
	/// </summary>
	public GameObject moneyButton;
	public GameObject adsButton;
	private GameObject myEventSystem;
	private EventSystem myEventSystemScript;

	/// <summary>
	/// True while the camera is focused on a trophy. Both the zoom branch and ClearZoom flip it
	/// instead of setting it, so each must run exactly once per zoom in and out.
	/// </summary>
	private bool zoomed = false;
	/// <summary>
	/// Name of the zoomed object. Clicking a zoomable with the same name again clears the zoom.
	/// While zoomed, a click on a different zoomable is ignored.
	/// </summary>
	private string zoomedName;
	/// <summary>
	/// Filled with trophyRotation only so the camera can be snapped there, turned with LookAt to
	/// read a target rotation, and snapped back.
	/// </summary>
	private Quaternion camRotBackup;
	private float camFOVBackup;
	private Quaternion zoomRotTarget;
	private float zoomFOVTarget;
	/// <summary>
	/// Yaw of the trophy shelf view, used by rotateMenu 4 and as the starting pose when a zoom
	/// target is measured.
	/// </summary>
	private Vector3 trophyRotation = new Vector3(0f, -115f, 0f);

	// Gameobjects for GUI element trophy name, buy, details
	public GameObject trophyName;
	public GameObject trophyBuy;
	public GameObject trophyDetails;
	public GameObject gunSelector;

	/// <summary>
	/// Set when a trophy is zoomed and nulled by ClearZoom. BuyGun reads it, so BuyGun relies on a
	/// trophy being zoomed.
	/// </summary>
	private TrophyDetails selectedTrophyDetails;

	/// <summary>
	/// Screen position of the details panel, captured in Start. Unowned trophies put the panel back
	/// here, because owned ones move it into the hidden buy button's place.
	/// </summary>
	private Vector3 trophyDetailPosition;

	private bool showModes = true;
	private bool showLocations = false;
	private int locLock = 1;
	/// <summary>
	/// Selects the camera view. 1 is the main menu, 2 is difficulty, 3 is location and 4 is
	/// trophies. At 0, the start value, rotateMenuFunction leaves the rotation alone. Stepping back
	/// from 0 or 1 quits the application.
	/// </summary>
	private int rotateMenu = 0;
	/// <summary>
	/// 0, 1 or 2, sent with MessageSetGameMode and passed to the bh lock checks together with
	/// difficulty.
	/// </summary>
	private int gameMode = 0; 
	// 0 is easy, 1 is medium, 2 is hard
	private int difficulty = 0;
	/// <summary>
	/// Read by OnGUI every GUI pass. The left button is shown in the difficulty and location views,
	/// and the right button in the trophy view.
	/// </summary>
	private bool showLeftBackButton;
	private bool showRightBackButton;
	public GameObject unlockLocation;
	/// <summary>
	/// Kept between frames, so it still holds the last raycast result when a later raycast misses.
	/// </summary>
	private RaycastHit hit;

	private Collider other;
	private Ray ray;

	/// <summary>
	/// 0 means no item is highlighted. Navigation keeps the value within 1 to nButton and wraps at
	/// both ends. The same pattern holds for the other choice indices and their nButton counts.
	/// </summary>
	private int menuChoice = 0;
	private int menuTournyChoice = 0;
	private int menuArcadeChoice = 0;
	private int menuLocationChoice = 0;
	private int menuOtherChoice = 0;
	/// <summary>
	/// Counts down by deltaTime every frame. Axis input steps a highlight only once this is below
	/// 0, then resets it to buttonTime, so a held stick moves the highlight about once every 0.3
	/// seconds.
	/// </summary>
	public float buttonTimer;
	private float buttonTime = 0.3f;

	/// <summary>
	/// Item counts per sign, used as the wrap bounds. They must match the number of cases in the
	/// recolour switches below.
	/// </summary>
	private int nButton = 6;
	private int nButtonArcade = 3;
	private int nButtonLocation = 8;
	private int nButtonOther = 3;

	public Text gameMoney;
	/// <summary>
	/// Index of the shown trophy group, kept in 0 to 2 and cast straight to TrophyMode.
	/// </summary>
	private int toggle = 0;


	/// <summary>
	/// Puts the menu into its starting state: no highlight, an unpaused clock, hidden loading texts
	/// and pro button, a cached EventSystem, and a zoom baseline taken from the camera.
	/// </summary>
	public virtual void Start () {
		menuChoice = 0;
		buttonTimer = buttonTime;
		Sign.transform.Find("txt_GoPro").GetComponent<Renderer>().enabled = true;
		Sign.transform.Find("txt_GoPro").GetComponent<Collider>().enabled = true;
		Sign.transform.Find("Sign_board_pro").GetComponent<Renderer>().enabled = true;

		Sign.transform.Translate (0, 1, 0);
		Sign.transform.localScale =new Vector3 (1, 0.86f, 1);

		rotateMenu = 0;

		loc1LoadingTxt.GetComponent<Renderer>().enabled = false;
		loc2LoadingTxt.GetComponent<Renderer>().enabled = false;
		loc3LoadingTxt.GetComponent<Renderer>().enabled = false;
		loc4LoadingTxt.GetComponent<Renderer>().enabled = false;

		// The message objects are constructed and never stored, so whatever they do happens in
		// their constructors.
		new MessageEndOfRound();
		
		// Resets the time scale and the pause flags, so the menu runs normally even if a paused
		// round led here.
		Time.timeScale = 1;
		GameSettings.paused = false;
		BackButtonBehavior.Pause(false);
		
		goProObj = GameObject.Find ("ButtonPro");
		goProObj.SetActive (false);
		
		// This and the other GameObject.Find lookups here fail if the named objects are missing or
		// inactive when Start runs.
		myEventSystem = GameObject.Find ("EventSystem");
		myEventSystemScript = myEventSystem.GetComponent<EventSystem>();
		
		settingsObj = GameObject.Find("Settings");
		settingsObj.SendMessage("HideSmartBanner", SendMessageOptions.DontRequireReceiver);
		
		// Both the zoom target and the backup start at the camera's own field of view, so no zoom
		// happens until a trophy is picked.
		zoomFOVTarget = GetComponent<Camera>().fieldOfView;
		camFOVBackup = GetComponent<Camera>().fieldOfView;
		unlockLocation.SetActive (false);
		// Taken once, before any trophy moves the panel, so this is the panel's original layout
		// position.
		trophyDetailPosition = trophyDetails.GetComponent<RectTransform>().position;
	}

	/// <summary>
	/// Draws immediate-mode back buttons sized as fractions of the screen. For example, on a
	/// 1920×1080 screen the right button starts at x 1536 and y 162 and is about 346 by 756 pixels.
	/// </summary>
	public virtual void OnGUI () {

		if (showRightBackButton && GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.15f, Screen.width * 0.18f, Screen.height *0.7f), rightBackButtonTexture))
		{		
			new MessageHideLeaderBoards();
			GetComponent<AudioSource>().PlayOneShot(clickSound);
			
			// Steps rotateMenu back and applies one rotation step at once. Update's per-frame call
			// then finishes the turn.
			setRotateMenuFromBackButtton();
			rotateMenuFunction();
		}
		
		
		if (showLeftBackButton && GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.15f, Screen.width * 0.18f, Screen.height *0.7f), leftBackButtonTexture))
		{
			GetComponent<AudioSource>().PlayOneShot(clickSound);
			
			setRotateMenuFromBackButtton();
			rotateMenuFunction();
		}
	}

	/// <summary>
	/// Sets all nine mode and difficulty keys to 1, lowering any higher saved progress.
	/// </summary>
	public virtual void resetLocks () {
		PlayerPrefs.SetInt("Tour Easy Location Unlocked", 1);
		PlayerPrefs.SetInt("Tour Medium Location Unlocked",1);
		PlayerPrefs.SetInt("Tour Hard Location Unlocked",1);

		PlayerPrefs.SetInt("Arcade Easy Location Unlocked",1);
		PlayerPrefs.SetInt("Arcade Medium Location Unlocked",1);
		PlayerPrefs.SetInt("Arcade Hard Location Unlocked",1);

		PlayerPrefs.SetInt("Skill Easy Location Unlocked", 1);
		PlayerPrefs.SetInt("Skill Medium Location Unlocked",1);
		PlayerPrefs.SetInt("Skill Hard Location Unlocked",1);
	}

	/// <summary>
	/// Sets all nine keys to 4, overwriting saved progress in either direction.
	/// </summary>
	public virtual void resetLiteLocks () {
		PlayerPrefs.SetInt("Tour Easy Location Unlocked", 4);
		PlayerPrefs.SetInt("Tour Medium Location Unlocked",4);
		PlayerPrefs.SetInt("Tour Hard Location Unlocked",4);

		PlayerPrefs.SetInt("Arcade Easy Location Unlocked",4);
		PlayerPrefs.SetInt("Arcade Medium Location Unlocked",4);
		PlayerPrefs.SetInt("Arcade Hard Location Unlocked",4);

		PlayerPrefs.SetInt("Skill Easy Location Unlocked", 4);
		PlayerPrefs.SetInt("Skill Medium Location Unlocked",4);
		PlayerPrefs.SetInt("Skill Hard Location Unlocked",4);
	}

	/// <summary>
	/// Raises each key to at least 5 and never lowers it. A missing key counts as 1, so it becomes
	/// 5; a saved 7 stays 7 and a saved 2 becomes 5.
	/// </summary>
	public virtual void setProLocks (){
		int maxUnlockedLocation = (int) 5;

		PlayerPrefs.SetInt("Tour Easy Location Unlocked", Mathf.Max(PlayerPrefs.GetInt("Tour Easy Location Unlocked", 1), maxUnlockedLocation));
		PlayerPrefs.SetInt("Tour Medium Location Unlocked",Mathf.Max(PlayerPrefs.GetInt("Tour Medium Location Unlocked", 1), maxUnlockedLocation));
		PlayerPrefs.SetInt("Tour Hard Location Unlocked",Mathf.Max(PlayerPrefs.GetInt("Tour Hard Location Unlocked", 1),maxUnlockedLocation));
		
		PlayerPrefs.SetInt("Arcade Easy Location Unlocked",Mathf.Max(PlayerPrefs.GetInt("Arcade Easy Location Unlocked", 1),maxUnlockedLocation));
		PlayerPrefs.SetInt("Arcade Medium Location Unlocked",Mathf.Max(PlayerPrefs.GetInt("Arcade Medium Location Unlocked", 1),maxUnlockedLocation));
		PlayerPrefs.SetInt("Arcade Hard Location Unlocked",Mathf.Max(PlayerPrefs.GetInt("Arcade Hard Location Unlocked", 1),maxUnlockedLocation));
		
		PlayerPrefs.SetInt("Skill Easy Location Unlocked", Mathf.Max(PlayerPrefs.GetInt("Skill Easy Location Unlocked", 1), maxUnlockedLocation));
		PlayerPrefs.SetInt("Skill Medium Location Unlocked",Mathf.Max(PlayerPrefs.GetInt("Skill Medium Location Unlocked", 1), maxUnlockedLocation));
		PlayerPrefs.SetInt("Skill Hard Location Unlocked",Mathf.Max(PlayerPrefs.GetInt("Skill Hard Location Unlocked", 1),maxUnlockedLocation));
	}

	/// <summary>
	/// Sets every key to numLocations, which is 8, whatever was saved before.
	/// </summary>
	public virtual void unlockAllLevels () {
		PlayerPrefs.SetInt("Tour Easy Location Unlocked", numLocations);
		PlayerPrefs.SetInt("Tour Medium Location Unlocked",numLocations);
		PlayerPrefs.SetInt("Tour Hard Location Unlocked", numLocations);
		
		PlayerPrefs.SetInt("Arcade Easy Location Unlocked",numLocations);
		PlayerPrefs.SetInt("Arcade Medium Location Unlocked",numLocations);
		PlayerPrefs.SetInt("Arcade Hard Location Unlocked",numLocations);
		
		PlayerPrefs.SetInt("Skill Easy Location Unlocked",numLocations);
		PlayerPrefs.SetInt("Skill Medium Location Unlocked",numLocations);
		PlayerPrefs.SetInt("Skill Hard Location Unlocked",numLocations);
	}

	/// <summary>
	/// The difficulty parameter shadows the field of the same name. Note that bh.isLocked takes
	/// location, mode and difficulty in that order, unlike this method's arguments.
	/// </summary>
	public virtual void InitLocationLocks(int difficulty, int mode){
		print ("Updating locks");
		var numLocs = locs.Length;
		// The loop runs over locs.Length rather than numLocations and passes i+1, so locs[0] is
		// location 1.
		for (var i = 0; i < numLocs; i++){
			if (!bh.isLocked(i+1, mode, difficulty))
				locs[i].GetComponent<Renderer>().enabled = false;
			else
				locs[i].GetComponent<Renderer>().enabled = true;
		}
	}

	/// <summary>
	/// Runs every frame. It refreshes the money text, moves the sign highlights, handles clicks and
	/// Submit, cycles the trophy groups, pulses the hint texts, and eases the camera rotation and
	/// field of view.
	/// </summary>
	public virtual void Update () {

		// The countdown runs even while the menu is disabled, so it is already below zero when the
		// menu is re-enabled.
		buttonTimer -= Time.deltaTime; 
		// Money for display only
		int displayMoney = PlayerPrefs.GetInt("gameMoney", 0);		
		gameMoney.text = string.Format("{0:C0}", displayMoney); 
		
		//unpause when entering menu
		if(GameSettings.paused){
			GameSettings.paused = false;
				       	BackButtonBehavior.Pause(false);
						}
		
		
		// Just here for quick feedback during dev. No raycast needed 
		if ( Input.touchCount > 0 ){

						foreach (Touch touch in Input.touches) {
						
							Debug.Log( touch.position );
						}
		}
		
		if (menuEnable == true){
				// GetAxis being non-zero keeps this true while the stick is held, and buttonTimer
				// limits the repeat rate.
				if (Input.GetButtonDown("Vertical") || Input.GetAxis("Vertical") != 0){
					if (buttonTimer < 0){

							int joystickVerticalDirection;
							// Mathf.Sign returns 1 for 0, so a button press with the axis still at
							// 0 counts as up. Up subtracts 1 from the index, moving the highlight
							// to the previous item.
							joystickVerticalDirection = (int) Mathf.Sign( Input.GetAxis("Vertical") );
							// Marks controller use, so later code moves EventSystem focus to
							// buttons itself.
							StaticVars.isTouchScreen = false;

						buttonTimer = buttonTime;
							switch (rotateMenu){
								// Views 0 and 1 both drive the main sign. For example, from 1,
								// pushing up gives 0, which wraps to 6; from 0 (nothing
								// highlighted), pushing down gives 1.
								case 0:
									menuChoice -= joystickVerticalDirection;
									
									if (menuChoice < 1){
										menuChoice = nButton;
									} else if (menuChoice > nButton){
										menuChoice = 1;
									}
									
									break;
								
								case 1:
									menuChoice -= joystickVerticalDirection;
									
									if (menuChoice < 1){
										menuChoice = nButton;
									} else if (menuChoice > nButton){
										menuChoice = 1;
									}

									break;
								
								case 2: //arcade
									menuArcadeChoice -= joystickVerticalDirection;
									
									if (menuArcadeChoice < 1){
										menuArcadeChoice = nButtonArcade;
									} else if (menuArcadeChoice > nButtonArcade){
										menuArcadeChoice = 1;
									}

									break;
									
								// The location index wraps over all eight locations whether or not
								// they are locked. Locks are checked only on Submit.
								case 3: //location
									menuLocationChoice -= joystickVerticalDirection;
									
									if (menuLocationChoice < 1){
										menuLocationChoice = nButtonLocation;
									} else if (menuLocationChoice > nButtonLocation){
										menuLocationChoice = 1;
									}

									break;
								
								// In the trophy view, rotateMenu 4, the stick drives the Sign4
								// index.
								case 4: //Other
									menuOtherChoice -= joystickVerticalDirection;
									
									if (menuOtherChoice < 1){
										menuOtherChoice = nButtonOther;
									} else if (menuOtherChoice > nButtonOther){
										menuOtherChoice = 1;
									}

									break;
								default: 
									break;
							}
					}
				}

				// The Android back key arrives as Escape. Clearing every index first stops a later
				// Submit from acting on a stale highlight. From view 0 or 1, the step back quits
				// the application.
				if (Input.GetKeyDown(KeyCode.Escape) ) 
				{
					menuChoice=0;
					menuTournyChoice=0;
					menuArcadeChoice=0;
					menuLocationChoice=0;
					menuOtherChoice=0;

					setRotateMenuFromBackButtton();
				}
			
				// Every frame, all main-sign texts are set to white except the highlighted one,
				// which is tinted light green. Cases 0 to 4 clear the EventSystem selection, so a
				// Submit is not also delivered to a UI button. Cases 5 and 6 instead give focus to
				// moneyButton and adsButton.
				switch (menuChoice){
								case 0: // unknown
									Sign.transform.Find("txt_GoPro").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Speed_Skeet").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Tour").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Trophy").GetComponent<TextMesh>().color = Color.white;
									GameObject.Find("Text_M").GetComponent<Text>().color = Color.white;
									GameObject.Find("Text_rA").GetComponent<Text>().color = Color.white;
									
									myEventSystemScript.SetSelectedGameObject(null);
									
									break;
								
								case 1:
									Sign.transform.Find("txt_GoPro").GetComponent<TextMesh>().color = new Color (0.784f, 1f, 0.588f, 1);
									Sign.transform.Find("txt_Speed_Skeet").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Tour").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Trophy").GetComponent<TextMesh>().color = Color.white;
									GameObject.Find("Text_M").GetComponent<Text>().color = Color.white;
									GameObject.Find("Text_rA").GetComponent<Text>().color = Color.white;
									
									myEventSystemScript.SetSelectedGameObject(null);

									break;
								
								case 2: 
									Sign.transform.Find("txt_GoPro").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Speed_Skeet").GetComponent<TextMesh>().color = new Color (0.784f, 1f, 0.588f, 1f);
									Sign.transform.Find("txt_Tour").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Trophy").GetComponent<TextMesh>().color = Color.white;
									GameObject.Find("Text_M").GetComponent<Text>().color = Color.white;
									GameObject.Find("Text_rA").GetComponent<Text>().color = Color.white;
									
									myEventSystemScript.SetSelectedGameObject(null);

									break;
								
								case 3: 
									Sign.transform.Find("txt_GoPro").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Speed_Skeet").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Tour").GetComponent<TextMesh>().color = new Color (0.784f, 1f, 0.588f, 1f);
									Sign.transform.Find("txt_Trophy").GetComponent<TextMesh>().color = Color.white;
									GameObject.Find("Text_M").GetComponent<Text>().color = Color.white;
									GameObject.Find("Text_rA").GetComponent<Text>().color = Color.white;
									myEventSystemScript.SetSelectedGameObject(null);
									break;

								case 4:
									Sign.transform.Find("txt_GoPro").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Speed_Skeet").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Tour").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Trophy").GetComponent<TextMesh>().color = new Color (0.784f, 1f, 0.588f, 1f);
									GameObject.Find("Text_M").GetComponent<Text>().color = Color.white;
									GameObject.Find("Text_rA").GetComponent<Text>().color = Color.white;
									
									myEventSystemScript.SetSelectedGameObject(null);

									break;
								
								case 5: 
									Sign.transform.Find("txt_GoPro").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Speed_Skeet").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Tour").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Trophy").GetComponent<TextMesh>().color = Color.white;
									
									myEventSystemScript.SetSelectedGameObject(moneyButton);

									GameObject.Find("Text_M").GetComponent<Text>().color = new Color (0.784f, 1f, 0.588f, 1f);
									GameObject.Find("Text_rA").GetComponent<Text>().color = Color.white;
								break;

								case 6: 
									Sign.transform.Find("txt_GoPro").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Speed_Skeet").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Tour").GetComponent<TextMesh>().color = Color.white;
									Sign.transform.Find("txt_Trophy").GetComponent<TextMesh>().color = Color.white;
									GameObject.Find("Text_M").GetComponent<Text>().color = Color.white;
									
									myEventSystemScript.SetSelectedGameObject(adsButton);
									
									GameObject.Find("Text_rA").GetComponent<Text>().color = new Color (0.784f, 1f, 0.588f, 1f);
									break;
								default: 
									break;
							}				
				
				// Arcade menu
					switch (menuArcadeChoice){
								case 0: // unknown
									Sign2.transform.Find("txt_Easy").GetComponent<TextMesh>().color = Color.white;
									Sign2.transform.Find("txt_Medium").GetComponent<TextMesh>().color = Color.white;
									Sign2.transform.Find("txt_Hard").GetComponent<TextMesh>().color = Color.white;
									break;
								
								case 1:
									Sign2.transform.Find("txt_Easy").GetComponent<TextMesh>().color = new Color (0.784f, 1f, 0.588f, 1);
									Sign2.transform.Find("txt_Medium").GetComponent<TextMesh>().color = Color.white;
									Sign2.transform.Find("txt_Hard").GetComponent<TextMesh>().color = Color.white;
									break;
								
								case 2: 
									Sign2.transform.Find("txt_Easy").GetComponent<TextMesh>().color = Color.white;
									Sign2.transform.Find("txt_Medium").GetComponent<TextMesh>().color = new Color (0.784f, 1f, 0.588f, 1);
									Sign2.transform.Find("txt_Hard").GetComponent<TextMesh>().color = Color.white;
									break;
								
								case 3: 
									Sign2.transform.Find("txt_Easy").GetComponent<TextMesh>().color = Color.white;
									Sign2.transform.Find("txt_Medium").GetComponent<TextMesh>().color = Color.white;
									Sign2.transform.Find("txt_Hard").GetComponent<TextMesh>().color = new Color (0.784f, 1f, 0.588f, 1);
									break;
								default: 
									break;
							}
					// location menu
					switch (menuLocationChoice){
								case 0: // unknown
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = Color.white;
									
									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = Color.white;
									break;
								
								case 1:
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = new Color (0.4f, 0.59f, 0.4f, 1);
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = Color.white;

									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = Color.white;
									break;
								
								case 2: 
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = new Color (0.4f, 0.59f, 0.4f, 1);
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = Color.white;
									
									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = Color.white;
									break;
								
								case 3: 
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = new Color (0.4f, 0.59f, 0.4f, 1);
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = Color.white;
								
									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = Color.white;
									break;

								case 4:
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = new Color (0.4f, 0.59f, 0.4f, 1);
	
									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = Color.white;
									break;
								
								case 5: 
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = Color.white;

									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = new Color (0.4f, 0.59f, 0.4f, 1);
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = Color.white;									
								break;

								case 6: 
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = Color.white;
									
									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = new Color (0.4f, 0.59f, 0.4f, 1);
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = Color.white;
								break;

								case 7: 
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = Color.white;
									
									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = new Color (0.4f, 0.59f, 0.4f, 1);
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = Color.white;
								break;

								case 8: 
									Sign3.transform.Find("backyard_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("local_tourny_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("regionals_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("olympics_plane").GetComponent<Renderer>().material.color = Color.white;
									
									Sign3.transform.Find("beach_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("canyon_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("mountain_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign3.transform.Find("moon_plane").GetComponent<Renderer>().material.color = new Color (0.4f, 0.59f, 0.4f, 1);
								break;

								default: 
									break;
							}
			
					// Other Menu
								switch (menuOtherChoice){
								case 0: // unknown
									Sign4.transform.Find("achievements_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign4.transform.Find("like_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign4.transform.Find("leaderboard_plane").GetComponent<Renderer>().material.color = Color.white;
									break;
								
								case 1:
									Sign4.transform.Find("achievements_plane").GetComponent<Renderer>().material.color = new Color (0.784f, 1f, 0.588f, 1);
									Sign4.transform.Find("like_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign4.transform.Find("leaderboard_plane").GetComponent<Renderer>().material.color = Color.white;
									break;
								
								case 2: 
									Sign4.transform.Find("achievements_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign4.transform.Find("like_plane").GetComponent<Renderer>().material.color = new Color (0.784f, 1f, 0.588f, 1);
									Sign4.transform.Find("leaderboard_plane").GetComponent<Renderer>().material.color = Color.white;
									break;
								
								case 3: 
									Sign4.transform.Find("achievements_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign4.transform.Find("like_plane").GetComponent<Renderer>().material.color = Color.white;
									Sign4.transform.Find("leaderboard_plane").GetComponent<Renderer>().material.color = new Color (0.784f, 1f, 0.588f, 1);
									break;
								default: 
									break;
							}
			}
			if (menuEnable == true) {
				// Mouse button 0 also stands for a primary touch in Unity's default setup.
				if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Submit")){
					ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					string buttonName = string.Empty;
				// A Submit press enters this block even when the raycast misses, so the highlight
				// indices can pick the action without any hit.
				if (Physics.Raycast(ray, out hit) || Input.GetButtonDown("Submit")){
					GetComponent<AudioSource>().PlayOneShot(clickSound);
					
					other = hit.collider;
					// With no collider, buttonName stays empty and only the index comparisons can
					// match.
					if(other)
						buttonName = other.gameObject.tag;
					
					// The chain is ordered and the first match wins, so tag and index tests higher
					// up take priority over later signs whose indices are also set.
					if(buttonName == "Back"){ //back button
						setRotateMenuFromBackButtton();
						
						if (zoomed) ClearZoom();
					} else if(buttonName == "gameMode1" || menuChoice == 3){
						rotateMenu = 2;
						gameMode = 0; //store a useful gameMode
						new MessageSetGameMode (0);
						
						showRightBackButton = false;
						showLeftBackButton = true;
						// Clearing the index after acting stops the same highlight from matching
						// again on the next Submit.
						menuChoice = 0;
					} else if(buttonName == "gameMode2" || menuChoice == 2){
						rotateMenu = 2;
						gameMode = 1; //store a useful gameMode
						new MessageSetGameMode (1);
						
						showRightBackButton = false;
						showLeftBackButton = true;
							menuChoice = 0;
						
					} else if(buttonName == "gameMode3" || menuChoice == 4){
						rotateMenu = 4;
						showRightBackButton = true;
						showLeftBackButton = false;
						menuChoice = 0;
					}else if(buttonName == "gameMode4" || menuChoice == 1){
						rotateMenu = 2;
						gameMode = 2; //store a useful gameMode
						new MessageSetGameMode (2);
						showRightBackButton = false;
						showLeftBackButton = true;
						menuChoice = 0;
					}else if(buttonName == "location1" || menuLocationChoice == 1){

						loc1LoadingTxt.GetComponent<Renderer>().enabled = true;
						
						new MessageSetLocation (1);
						
						
					}else if(buttonName == "location2"|| menuLocationChoice == 2){
						if (!bh.isLocked(1, gameMode, difficulty)) {
							loc2LoadingTxt.GetComponent<Renderer>().enabled = true;
							new MessageSetLocation (2);
						} else {
							SetupUnlock(1);
						}
						
					}else if(buttonName == "location3" || menuLocationChoice == 3){
						
						if (!bh.isLocked(2, gameMode, difficulty)) {
							loc3LoadingTxt.GetComponent<Renderer>().enabled = true;
							new MessageSetLocation (3);
						} else {
							SetupUnlock(2);
						}
					} else if(buttonName == "location4"|| menuLocationChoice == 4){
						
						if (!bh.isLocked(3, gameMode, difficulty)) {
							loc4LoadingTxt.GetComponent<Renderer>().enabled = true;
							new MessageSetLocation (4);
						}else {
							SetupUnlock(3);
						}
					} else if(buttonName == "location5" || menuLocationChoice == 5){ 
						if (!bh.isLocked(4, gameMode, difficulty)) { 
							// Locations 5 to 8 show the first loading text.
							loc1LoadingTxt.GetComponent<Renderer>().enabled = true;
							new MessageSetLocation (5);
						} else {
							SetupUnlock(4);
						}
					} else if(buttonName == "location6" || menuLocationChoice == 6){ 
						if (!bh.isLocked(5, gameMode, difficulty)) { 
							loc1LoadingTxt.GetComponent<Renderer>().enabled = true;
							new MessageSetLocation (6);
						} else {
							SetupUnlock(5);
						}
					} else if(buttonName == "location7" || menuLocationChoice == 7){ 
						if (!bh.isLocked(6, gameMode, difficulty)) { 
							loc1LoadingTxt.GetComponent<Renderer>().enabled = true;
							new MessageSetLocation (7);
						} else {
							SetupUnlock(6);
						}
					} else if(buttonName == "location8"|| menuLocationChoice == 8){ 
						if (!bh.isLocked(7, gameMode, difficulty)) { 
							loc1LoadingTxt.GetComponent<Renderer>().enabled = true;
							new MessageSetLocation (8);
						} else {
							SetupUnlock(7);
						}
					}else if(buttonName == "difficulty1" || menuArcadeChoice == 1){
						rotateMenu = 3;
						difficulty = 0;
						InitLocationLocks(0, gameMode);
						new MessageSetDifficultyLevel(0);
					} else if(buttonName == "difficulty2" || menuArcadeChoice == 2){
						rotateMenu = 3;
						difficulty = 1;
						InitLocationLocks(1, gameMode);
						new MessageSetDifficultyLevel(1);
					} else if(buttonName == "difficulty3" || menuArcadeChoice == 3){
						rotateMenu = 3;
						difficulty = 2;
						InitLocationLocks(2, gameMode);
						new MessageSetDifficultyLevel(2);
					} else if(buttonName == "like" || menuOtherChoice == 2){
						// Opens an external web page in the system browser.
						Application.OpenURL("https://www.facebook.com/TelleRenApps");
					} else if(buttonName == "leaderboard" || menuOtherChoice == 3){
						new MessageShowLeaderBoards();
					} else if(buttonName == "achievements" || menuOtherChoice == 1){
						new MessageShowAchievements();
					} else if(buttonName == "trophies" && !zoomed){
						ToggleTrophies(TrophyMode.Trophies);
					} else if(buttonName == "uniques" && !zoomed){
						PlayerPrefs.SetInt("ClickedUniques", 1);
						TextMesh tm = uniquesButton.GetComponent<TextMesh>();
						Color c = tm.color;
						c.a = 1;
						tm.color = c;
						ToggleTrophies(TrophyMode.Uniques);
					} else if(buttonName == "guns" && !zoomed){
						PlayerPrefs.SetInt("ClickedGuns", 1);
						TextMesh tm = gunsButton.GetComponent<TextMesh>();
						Color c = tm.color;
						c.a = 1;
						tm.color = c;
						ToggleTrophies(TrophyMode.Guns);
					} else if(buttonName == "zoomable"){
						if (!zoomed){
							// The camera-to-trophy distance is measured before the camera is
							// turned.
							Vector3 camTransOrig = GetComponent<Camera>().transform.position;
							float camDistOrig = Vector3.Distance(other.bounds.center, camTransOrig);
							// Snap to the shelf pose, LookAt the trophy's bounds centre, record
							// that rotation as the target, then snap back to the shelf pose. The
							// Slerp in Update then turns the camera smoothly toward the target.
							camRotBackup.eulerAngles = trophyRotation;
							transform.LookAt(other.bounds.center);
							zoomRotTarget = transform.localRotation;
							transform.localRotation = camRotBackup;
							// The field of view is the angle subtended by the trophy's bounds plus
							// a 5 degree margin, converted from radians to degrees. For
							// example, extents of magnitude 1 at distance 10 give atan2(1,10) ≈
							// 0.0997 rad, about 5.7 degrees, so the target is about 10.7 degrees.
							zoomFOVTarget = 5 + Mathf.Atan2(other.bounds.extents.magnitude, camDistOrig) * Mathf.Rad2Deg;
							
							//show the top right buy button
							
							selectedTrophyDetails = other.gameObject.GetComponent<TrophyDetails>();
							// The buy button appears only for trophies that are neither free nor
							// owned, and shows the cost in the culture's currency format.
							trophyName.SetActive(true);
							trophyName.GetComponentInChildren<Text>().text = selectedTrophyDetails.trophyName;
							if (!selectedTrophyDetails.free && !selectedTrophyDetails.owned){
								trophyBuy.SetActive(true);
								var cost = selectedTrophyDetails.cost;
								trophyBuy.GetComponentInChildren<Text>().text = "Buy for: " + string.Format("{0:C0}", cost);
							}

							//show trophy Details
							if (selectedTrophyDetails.trophyDetails != string.Empty){
								trophyDetails.SetActive(true);
								trophyDetails.GetComponentInChildren<Text>().text = selectedTrophyDetails.trophyDetails;
								if (selectedTrophyDetails.owned)
									trophyDetails.GetComponent<RectTransform>().position = trophyBuy.GetComponent<RectTransform>().position;
								else
									trophyDetails.GetComponent<RectTransform>().position = trophyDetailPosition;
							}
							
							// Owned trophies get the selector. It reads "Selected" when the name
							// matches the stored "Selected Gun" pref, which falls back to a fixed
							// default name.
							if (selectedTrophyDetails.owned){
								gunSelector.SetActive(true);
								if (PlayerPrefs.GetString("Selected Gun", "Browning B15 Grade 9") == selectedTrophyDetails.trophyName)
									gunSelector.GetComponentInChildren<Text>().text = "Selected";
								else
									gunSelector.GetComponentInChildren<Text>().text = "Pick Me";
							}
				
							zoomedName = other.gameObject.name;
							zoomed = !zoomed;
						}else{
							// object.Equals compares the names and also copes with a null
							// zoomedName.
							if (object.Equals(zoomedName, other.gameObject.name))
							ClearZoom();
						}
					}
				}
			}
					}
			
						// This runs outside the menuEnable checks and in every view. It also sets
						// the ClickedUniques flag, which stops that hint from pulsing.
						if (Input.GetButtonDown("Horizontal") || Input.GetAxis("Horizontal") != 0){
							if (buttonTimer < 0){
									buttonTimer = buttonTime;
									PlayerPrefs.SetInt("ClickedUniques", 1);
									TextMesh tm = uniquesButton.GetComponent<TextMesh>();
									Color c = tm.color;
									c.a = 1;
									tm.color = c;
									
									// Wraps the index over 0 to 2. From 0 with the stick left, -1
									// becomes 2; from 2 with the stick right, 3 becomes 0.
									toggle +=  (int) Mathf.Sign( Input.GetAxis("Horizontal") );
									if (toggle == -1){
										toggle = 2;
									} else if (toggle == 3){
										toggle = 0;
									}
									ToggleTrophies((TrophyMode)(toggle));
							}
								}
						if (PlayerPrefs.GetInt("ClickedUniques", 0) == 0){
							TextMesh t = uniquesButton.GetComponent<TextMesh>();
							// 0.5 × (1 + sin(6t)) sweeps the alpha between 0 and 1 with a period
							// of 2π/6, about 1.05 seconds.
							float alpha = 0.5f * (1 + Mathf.Sin(6 * Time.time));
							Color co = t.color;
							co.a = alpha;
							t.color = co;
						}
						
						if (PlayerPrefs.GetInt("ClickedGuns", 0) == 0){
							TextMesh tm = gunsButton.GetComponent<TextMesh>();
							float alpha = 0.5f * (1 + Mathf.Sin(6 * Time.time));
							Color c = tm.color;
							c.a = alpha;
							tm.color = c;
						}
						
						// While zoomed, the camera turns toward the trophy instead of the menu
						// view. Once zoomed is false again, rotateMenuFunction takes it back to
						// the current view.
						if (!zoomed) rotateMenuFunction();
						else gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, zoomRotTarget, Time.deltaTime * rotationSpeed);
						Camera cam = GetComponent<Camera>();
						// The field of view eases towards zoomFOVTarget every frame.
						if (cam) cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, zoomFOVTarget, Time.deltaTime * rotationSpeed);
						
					}

	/// <summary>
	/// Restores the field of view target from Start and hides the trophy UI. The rotation is not
	/// reset here, because Update turns the camera back once zoomed is false. zoomed is flipped, so
	/// call this only while zoomed.
	/// </summary>
	public virtual void ClearZoom () {
		zoomFOVTarget = camFOVBackup;
									trophyBuy.SetActive(false);
									trophyDetails.SetActive(false);
									trophyName.SetActive(false);
									gunSelector.SetActive(false);
									selectedTrophyDetails = null;
									zoomed = !zoomed;
								}
								
	/// <summary>
	/// Buys the zoomed trophy only when the stored balance covers its cost. Otherwise nothing
	/// changes and no feedback is given. For example, a balance of 1000 and a cost of 400 saves
	/// 600.
	/// </summary>
	public virtual void BuyGun () {
			
			
			int displayMoney = PlayerPrefs.GetInt("gameMoney", 0);
				
			if (displayMoney >= selectedTrophyDetails.cost) {
				
				print ("Game money: " + displayMoney);
				print ("Unlock cost: " + selectedTrophyDetails.cost);
				GetComponent<AudioSource>().PlayOneShot(cashSound);
				
				// Save that we've unlocked it
				PlayerPrefs.SetInt(selectedTrophyDetails.trophyName + " owned", (int) 1);
				selectedTrophyDetails.owned = true;

				// Remove some of your hard earned cash
				PlayerPrefs.SetInt("gameMoney", displayMoney - selectedTrophyDetails.cost);

				print ("New Game money: " + displayMoney);
				
				trophyBuy.SetActive(false);
				gunSelector.SetActive(true);
				gunSelector.GetComponentInChildren<Text>().text = "Pick Me";
				trophyBuy.SetActive(false);

			}

			
		}

	/// <summary>
	/// Disables the menu so clicks behind the overlay are ignored, and clears the location index so
	/// the same Submit can't reopen this. The location, mode, difficulty and this object are passed
	/// to the overlay's bh component before ShowUnlock runs.
	/// </summary>
	public virtual void SetupUnlock(int loc) {
		//disable menu so you can enable it again when you return from unlocking
		DisableMenu ();
		menuLocationChoice = 0;
		// Pass in location you want to unlock and what difficulty and mode you're in
		unlockLocation.GetComponent<bh>().location = loc;
		unlockLocation.GetComponent<bh>().mode = gameMode;
		unlockLocation.GetComponent<bh>().diff = difficulty;
		unlockLocation.GetComponent<bh>().updateObj = gameObject;
		unlockLocation.GetComponent<bh>().ShowUnlock();
		//position overlay and set to active 
		unlockLocation.SetActive (true);
		// This runs after SetActive(true) because GameObject.Find sees only active objects.
		// Controller users get focus on the unlock button.
		if (!StaticVars.isTouchScreen) myEventSystemScript.SetSelectedGameObject(UnityEngine.GameObject.Find("ButtonUnlockNow"));
	}	

	/// <summary>
	/// Refreshes the lock renderers for the current difficulty and mode, for example after a
	/// location has been unlocked.
	/// </summary>
	public virtual void UpdateUnlock() {
		
		InitLocationLocks (difficulty, gameMode);
	}	
	

	/// <summary>
	/// A value outside the three cases leaves all groups as they are.
	/// </summary>
	public virtual void ToggleTrophies (TrophyMode toggle){
				switch (toggle){
					case TrophyMode.Trophies:
					trophies.SetActive(true);
					uniques.SetActive(false);
					guns.SetActive(false);
					break;
					case TrophyMode.Uniques:
					trophies.SetActive(false);
					uniques.SetActive(true);
					guns.SetActive(false);
					break;
					case TrophyMode.Guns:
					trophies.SetActive(false);
					uniques.SetActive(false);
					guns.SetActive(true);
					break;
					default:
					break;
				}
			}

	/// <summary>
	/// Counterpart to SetupUnlock's DisableMenu. Navigation and clicks resume from the next frame.
	/// </summary>
	public virtual void EnableMenu(){
		menuEnable = true;
	}
	
	public virtual void DisableMenu(){
		menuEnable = false;
	}

	/// <summary>
	/// For controller input, gives the EventSystem focus to a named first button. Touch input
	/// leaves the focus alone.
	/// </summary>
	public virtual void TVSetActive(){
		
		if (!StaticVars.isTouchScreen) {
			// Select first button
			myEventSystemScript.SetSelectedGameObject(GameObject.Find("Button_500000"));
		}
	}

	/// <summary>
	/// Applies one Slerp step per call, so it must run every frame to finish a turn. The target yaw
	/// is 0 for view 1, 88 for view 2, 170 for view 3 and trophyRotation for view 4; view 0 is left
	/// unchanged.
	/// </summary>
	public virtual void rotateMenuFunction(){
		
		Quaternion currentRotationTarget = Quaternion.identity;
		
		switch (rotateMenu){
		case 3:
			currentRotationTarget.eulerAngles = new Vector3(0, 170, 0);
			gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, currentRotationTarget, Time.deltaTime * rotationSpeed);
			break;
		
		case 2:
			currentRotationTarget.eulerAngles = new Vector3(0, 88, 0);
			gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, currentRotationTarget, Time.deltaTime * rotationSpeed);
			break;
		
		case 1:
			currentRotationTarget.eulerAngles = new Vector3(0, 0, 0);
			gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, currentRotationTarget, Time.deltaTime * rotationSpeed);
			break;

		case 4:
			currentRotationTarget.eulerAngles = trophyRotation;
			gameObject.transform.localRotation = Quaternion.Slerp(gameObject.transform.localRotation, currentRotationTarget, Time.deltaTime * rotationSpeed);
						break;
		
		default: 
			break;
			
		}
	}
	
	/// <summary>
	/// Maps each view to its parent. Location goes back to difficulty and keeps the left back
	/// button. Difficulty and trophies go back to the main menu and hide both buttons. The main
	/// menu and the initial state quit, which Unity ignores in the editor.
	/// </summary>
	public virtual void setRotateMenuFromBackButtton(){
				switch (rotateMenu){
					case 3: //back from location
					rotateMenu = 2;
					break;
					
					case 2: //back from arcade
					rotateMenu = 1;
					showRightBackButton = false;
					showLeftBackButton = false;
					break;

					case 4: 
					rotateMenu = 1;
					showRightBackButton = false;
					showLeftBackButton = false;
					break;
					
					case 1: //back from main menu
					Application.Quit();
					break;

					case 0: 
					Application.Quit();
					break;
					
					default: 
					break;
				}
			}
	
	/// <summary>
	/// Only in lite mode: shows the pro button cached in Start and, for controller input,
	/// re-fetches the EventSystem component and focuses the named button.
	/// </summary>
	public virtual void GoProEnable(){
				if (StaticVars.liteMode == true){ //lite version
					//display goPro link
					
					goProObj.SetActive (true);
					if (!StaticVars.isTouchScreen) {
						myEventSystemScript = myEventSystem.GetComponent<EventSystem>();
						myEventSystemScript.SetSelectedGameObject(GameObject.Find ("ButtonNow"));
					}
				}
			}
}
