/*
 * Points the camera from the device gyroscope, or, without a gyro or with it switched off, from
 * touch drags and keyboard or axis input, and turns screen taps into a "Fire" message sent to this
 * GameObject. Awake puts two new parent objects between the camera and its original parent and
 * sets up the gyro state; Start measures the screen, registers with Messenger and recentres.
 * Update applies the gyro pose, then keyboard input, then touches. ValidMovePos and ValidFirePos
 * keep touches on the centre button and on the BackButtonBehavior pause and quit buttons from
 * moving the camera or firing. The static gyroBool is shared with GyroToggle and can change
 * between frames.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("stereoskopix/s3d Gyro Cam")]
public class GyroCam : MonoBehaviour
{

	Gyroscope gyro;
	/// <summary>
	/// Orientation correction applied after the gyro attitude; (0,0,1,0) is a 180° turn about z and
	/// (0,0,0,1) is the identity.
	/// </summary>
	Quaternion quatMult;
	Quaternion quatMap;
	/// <summary>
	/// Cancels the attitude captured by CenterCamera, so that the device pose at that moment
	/// becomes the neutral view.
	/// </summary>
	Quaternion centerRotation;
    [System.NonSerialized]
    public static bool gyroBool = true;
    public GUISkin customSkin;
    public Texture centerButtonTexture;

    GameObject camGrandparent;
	
	float heading;

	/// <summary>
	/// In degrees per second, because it is scaled by Time.deltaTime and added to Euler angles.
	/// </summary>
	float tscale = 50;//turn speed

    public bool touchRotatesHeading = true;

    Vector2 screenSize;
	
	Vector2 mouseStartPoint;
	
	float headingAtTouchStart;

    bool forcedCentreDisplay = false;

    /// <summary>
    /// Centre button area in GUI coordinates (origin at top left), set in Start and excluded from
    /// both firing and dragging.
    /// </summary>
    Rect buttonRect1;

    float centerTimer = 1;

    /// <summary>
    /// A single-finger tap in touch mode fires only if it is released within this many seconds of
    /// touching down.
    /// </summary>
    float shotTimer = 0.3f;
    float shotTime;

    SkeetShot skeetShotComp;

    float panelSwipeWidth = 0.05f;

    Vector2 startPos;
    Vector2 direction;
    bool directionChosen;
    bool validTouch = false;

    /// <summary>
    /// Set when a touch begins while SkeetShot.pullReady is true; ValidFirePos then refuses to fire
    /// for that touch.
    /// </summary>
    bool blockShot = true;

    float minSwipeDistance = Screen.width * 0.035f;
    Vector3 forward;

    Quaternion initialRotation;
    /// <summary>
    /// Base rotation that touch drags build on; it is updated when each drag ends.
    /// </summary>
    Quaternion currentRotation;

    Ray rayStart;

    /// <summary>
    /// Largest drag angles in degrees: sideways about the up axis (x) and up or down (y).
    /// </summary>
    int xRotLimit = 75;
    int yRotLimit = 50;

    bool isTheSameFinger;

	GameObject canvas;
	GameObject pullButton;


    public void Awake () {	
		// Resulting hierarchy is original parent, then camGrandParent, then camParent, then this
		// camera; both new objects start at the camera's world position.
		Transform camParent = transform.parent;
		GameObject camParentParent = new GameObject("camParent");
		camParentParent.transform.position = transform.position;
		transform.parent = camParentParent.transform;

		camGrandparent = new GameObject("camGrandParent");

		camGrandparent.transform.position = transform.position;    
		camParentParent.transform.parent = camGrandparent.transform;	    
		camGrandparent.transform.parent = camParent;
		
        
        // A missing key counts as enabled; GyroToggle writes this key.
        gyroBool = PlayerPrefs.GetInt("GyroSetting", 1) == 1 ;
        bool hasGyro = SystemInfo.supportsGyroscope;

        camParentParent.transform.eulerAngles = new Vector3(0, 0, 180);
                
	    		
		gyro = Input.gyro;
		if(hasGyro){			
			gyro.enabled = true;
			camParentParent.transform.eulerAngles = new Vector3(0, 0, 180);

            // Any orientation not listed here leaves quatMult at its default value.
            if (Screen.orientation == ScreenOrientation.LandscapeLeft)
                quatMult = new Quaternion(0, 0, 1, 0);

            else if (Screen.orientation == ScreenOrientation.LandscapeRight)
                quatMult = new Quaternion(0, 0, 1, 0);

            else if (Screen.orientation == ScreenOrientation.Portrait)
                quatMult = new Quaternion(0,0,0,1);

            else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
                quatMult = new Quaternion(0, 0, 1, 0);

            // Keeps the screen awake while the gyro steers the camera.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}else{
			// Without a gyro, touch mode starts from a 180° roll and gyroBool is forced off
			// whatever the saved setting says.
			transform.localRotation = Quaternion.Euler(0, 0, 180);
            gyroBool = false;
		}
		
		centerRotation = Quaternion.Euler(0, 0, 0);
		
		forward = transform.forward;

		// Captured after the no-gyro roll, so the first drag starts from that pose.
		initialRotation = transform.localRotation;
		currentRotation = initialRotation;

		canvas = GameObject.Find("InGameCanvas");
		pullButton = GameObject.Find("ButtonPull");
	
	}

    public void Start () {
		    screenSize.x = Screen.width;
		    screenSize.y = Screen.height;
            Messenger.instance.Listen("forcedDisplayCentreButton", this);
            Messenger.instance.Listen("centerCamera", this);
            
            buttonRect1 = new Rect(Screen.width * 0.2f, 
                Screen.height * 0.62f, 
                 Screen.width*0.156f, 
                 Screen.width*0.156f);

            // Recentring at start makes the current device pose the forward view in gyro mode.
            CenterCamera();
            
    }
	
    public void Update () {

       if(gyroBool && !GameSettings.paused){
	      		quatMap = gyro.attitude;		
	      		// Right after CenterCamera, centerRotation * attitude cancels out, so the rotation
	      		// equals quatMult until the device moves.
	      		transform.localRotation =  (centerRotation) * quatMap * quatMult ;	
        }

        // Keyboard control, for the PC (editor)
        if (Input.GetKey(KeyCode.UpArrow))
        {
           // At most one branch of this else-if chain runs each frame; in gyro mode the assignment
           // above replaces these changes on the next frame.
           Quaternion rot = transform.localRotation;
           rot.eulerAngles = new Vector3(transform.localRotation.eulerAngles.x + tscale * Time.deltaTime, rot.eulerAngles.y, rot.eulerAngles.z);
           transform.localRotation = rot;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            Quaternion rot = transform.localRotation;
            rot.eulerAngles = new Vector3(transform.localRotation.eulerAngles.x - tscale * Time.deltaTime, rot.eulerAngles.y, rot.eulerAngles.z);
            transform.localRotation = rot;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            Quaternion rot = transform.localRotation;
            rot.eulerAngles = new Vector3(rot.eulerAngles.x, transform.localRotation.eulerAngles.y - tscale * Time.deltaTime, rot.eulerAngles.z);
            transform.localRotation = rot;
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            Quaternion rot = transform.localRotation;
            rot.eulerAngles = new Vector3(rot.eulerAngles.x, transform.localRotation.eulerAngles.y + tscale * Time.deltaTime, rot.eulerAngles.z);
            transform.localRotation = rot;
        }
        else if (Input.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0)
        {
            // Pitch and yaw are applied in two steps, and the second step reads the rotation the
            // first one wrote.
            Quaternion rot = transform.localRotation;
            rot.eulerAngles = new Vector3(transform.localRotation.eulerAngles.x + Input.GetAxis("Vertical") * tscale * Time.deltaTime, rot.eulerAngles.y, rot.eulerAngles.z);
            transform.localRotation = rot;
			
            rot = transform.localRotation;
            rot.eulerAngles = new Vector3(rot.eulerAngles.x, transform.localRotation.eulerAngles.y - Input.GetAxis("Horizontal") * tscale * Time.deltaTime, rot.eulerAngles.z);
            transform.localRotation = rot;
        }

		
		if(Input.GetKeyDown("joystick button 2")){
			CenterCamera();
		}
		

    // Only the first touch drives taps and drags; a second touch can only fire, further down.
    if (!GameSettings.paused && Input.touchCount > 0)
    {
        Touch touch = Input.GetTouch(0);

        if(gyroBool){
            //We only need to check taps here, not moves.
            switch (touch.phase)
            {

                case TouchPhase.Began:
                    isTheSameFinger = true;

                    validTouch = true;

                    if (!ValidMovePos(touch.position))
                        validTouch = false;

                    // A touch that starts while the pull is ready cannot fire on release.
                    if (SkeetShot.pullReady)
                        blockShot = true;
                    else
                        blockShot = false;

                    break;

                case TouchPhase.Ended:
                    isTheSameFinger = false;
                    // In gyro mode any release fires, however long the touch lasted, as long as
                    // the pull button is hidden and the touch started outside the buttons.
                    if (!pullButton.activeSelf && ValidFirePos(touch.position) && validTouch)
                        gameObject.SendMessage("Fire");
                    break;

            }       
        }else{

            // Counts down only on frames that have a touch in touch mode; Began resets it to
            // shotTimer.
            if (shotTime > 0)
                shotTime -= Time.deltaTime;

            switch (touch.phase)
            {

                case TouchPhase.Began:
                    isTheSameFinger = true;

                    startPos = touch.position;
                    directionChosen = false;
                    direction = new Vector2(0, 0);
                    validTouch = true;

                    shotTime = shotTimer;
                    

                    if (!ValidMovePos(startPos))
                        validTouch = false;

					if (SkeetShot.pullReady)
						blockShot = true;
					else
						blockShot = false;

                    break;
                case TouchPhase.Moved:

                    if (isTheSameFinger)
                    {

                        // Once the finger has entered a button area, direction stops updating and
                        // the drag holds its last offset.
                        if (validTouch)
                            direction = touch.position - startPos;

                        // Drag is converted to degrees relative to screen height: on a 1080-pixel
                        // screen, a 540-pixel upward drag gives 50°, which is exactly yRotLimit.
                        Vector2 smooth = (100 * direction) / Screen.height;

                        smooth.x = Mathf.Clamp(smooth.x, -xRotLimit, xRotLimit);
                        smooth.y = Mathf.Clamp(smooth.y, -yRotLimit, yRotLimit);

                        Quaternion upRot = Quaternion.AngleAxis(smooth.y, Vector3.left);
                        Quaternion sideRot = Quaternion.AngleAxis(smooth.x, Vector3.up);
                        // Yaw is applied before pitch, both on top of the rotation left by the
                        // last drag.
                        Quaternion tempRot = currentRotation * sideRot * upRot;
                        
                        // The drag is applied only when w is at most 0.1; otherwise the camera
                        // keeps its last applied rotation. The starting 180° roll has w of about
                        // 0.
                        if(tempRot.w <= 0.1f)
                            transform.localRotation = tempRot;

                        if (!ValidMovePos(touch.position))
                            validTouch = false;
                    }
                    break;

                case TouchPhase.Ended:
                    isTheSameFinger = false;
                    // Stores the dragged pose so that the next drag continues from it instead of
                    // snapping back.
                    currentRotation = transform.localRotation;
                    // A drag that lasts longer than shotTimer rotates the camera without firing.
                    if (!pullButton.activeSelf && shotTime > 0 && ValidFirePos(touch.position) && validTouch)
                        gameObject.SendMessage("Fire");
                    break;

            }

            // A second finger fires as soon as it touches down, clearing blockShot and skipping
            // both the timer and the move-area check.
            if (Input.touchCount > 1)
            {
                touch = Input.GetTouch(1);
                blockShot =	false;
                if (!pullButton.activeSelf && touch.phase == TouchPhase.Began && ValidFirePos(touch.position))
                    gameObject.SendMessage("Fire");
            }
         
        }

      }

    }

    public bool ValidFirePos(Vector2 pos)
    {
        // Touch positions have their origin at the bottom left, and the Rects use GUI coordinates,
        // so y is flipped before testing.
        pos = new Vector2(pos.x, Screen.height - pos.y);
        return !blockShot && !buttonRect1.Contains(pos) && Shotgun.shouldDisplayFireButton && !BackButtonBehavior.pauseStartButtonRect.Contains(pos) && !BackButtonBehavior.menuQuitButtonRect.Contains(pos);
    }

    public bool ValidMovePos(Vector2 pos)
    {
        pos = new Vector2(pos.x, Screen.height - pos.y);
        return !buttonRect1.Contains(pos) && !BackButtonBehavior.pauseStartButtonRect.Contains(pos) && !BackButtonBehavior.menuQuitButtonRect.Contains(pos);
    }


    public void CenterCamera()
    {
        if (gyroBool)
        {
            quatMap = gyro.attitude;
            // Stores the inverse of the current attitude, so that Update's composition reduces to
            // quatMult for this pose.
            centerRotation = new Quaternion(0, 0, 0, 1) * Quaternion.Inverse(quatMap);
        }
        else
        {
            // In touch mode recentring restores the 180° starting roll; currentRotation is left
            // unchanged.
            transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
    }


    public void _ForceDisplayCentreButton(MessageForceDisplayCentreButton msg)
    {
        forcedCentreDisplay = msg.displayForced;
    }

    public void _EndOfRound(MessageEndOfRound msg)
    {
        forcedCentreDisplay = false;
    }

    public void _CenterCamera(MessageCenterCamera msg)
    {
        // Receives MessageCenterCamera and recentres the same way joystick button 2 does.
        CenterCamera();
    }
    
    }
