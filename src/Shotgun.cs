/*
 * Fires a spread of pellets from this object's pose, ray-tests each pellet direction against layer
 * 8, and turns hits into scoring messages, money, special-skeet sounds, achievements, smoke and
 * shattered fragments. Ammunition and safety (bulletLimit, safety) are driven by the game mode,
 * reload and pull-button handlers, while Update polls Jump/Submit for firing. Consecutive hitting
 * shots are compared in IsSkillShot using the rotation and timer saved at the last hit, and a
 * skill shot spawns an animated camera at the latest smoke. Three static fields are shared by
 * every Shotgun instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Shotgun : MonoBehaviour {

    public Transform prefabPellet;
    public bool isSureShot;
    
    public float pelletSpeed;   //force
    public float pelletSize; 
    /// <summary>
    /// Cone half-angle in degrees for the single random aim offset that every pellet of one shot
    /// shares.
    /// </summary>
    [NonSerialized] static public float gunOffsetAngle;
	[NonSerialized] static public bool shouldDisplayFireButton = true;
	/// <summary>
	/// Multiplies pelletSpread; at 1 the spread is unchanged.
	/// </summary>
	[NonSerialized] static public float scatterAmount = 1f;
    

    public float pelletSpread;
    public int pelletNum;
    public AudioClip shotgunFire;
	public AudioClip dryShot;
	public AudioClip reloadSound;
	public Transform smokePrefab;
    public bool useRayCast;
    public bool useRigidPellets;
    public int pelletDisplayDist;
    /// <summary>
    /// Mode 0 gets two shells and a safety, while every other mode has unlimited shots; mode 2 also
    /// changes the skill-shot rule.
    /// </summary>
    int gameMode; //0 - trap, 1 - practice, 2- 5-stand, 3 - sporting clays

	/// <summary>
	/// Zero blocks firing. Negative values keep decreasing and never reach zero, so -1 means
	/// unlimited.
	/// </summary>
	public int bulletLimit;
	public bool safety;
	
	Vector3 skeetStart;
	
	public GUIStyle customButtonStyle;
	

	//Skill shot transform
	public Transform skillCam;
	
	public float shatterForce;
	public Transform skeetFrags;

	public Transform skeetDetailFrags;
	/// <summary>
	/// Smoke from the most recent ray hit whose specialFlag is not 1; the skill camera aims at it.
	/// </summary>
	Transform lastSkeetSmoke;

	//Special Skeet Sounds
	public AudioClip bombSound;
	public AudioClip shrinkSound;
	public AudioClip duckSound;
	public AudioClip slowTimeSound;
	public AudioClip bubbleSound;
	public AudioClip curseSound;
	public AudioClip healthUp;
	
    private int bombsHit = 0;
    private int ducksHit = 0;
    private int skeetsHit = 0;
    
    Vector3 newDir;
    Transform instancePellet;
    Transform instancePelletR;
    RaycastHit hit;
    Collider other;

    /// <summary>
    /// Skill shot thresholds: a hit within 0.5 s of the previous hit, turning more than 2.5 degrees
    /// at over 20 degrees per second.
    /// </summary>
    float skillTime = .5f;
    float skillTimer;
    float skillMinSpeed = 20;
    float skillSpeed;

    float skillMinAngle = 2.5f;

	/// <summary>
	/// Holds a boxed Quaternion. It is set together with lastHit, so the cast in IsSkillShot only
	/// runs after a first hit.
	/// </summary>
	object lastRotation;
    bool lastHit = false;
    
    int skeetsRemaining;

	float pullTimer;
	float pullTime;
	GameObject canvas;
	GameObject pullButton;
    
    /// <summary>
    /// Defaults set here; public serialized fields may be replaced by scene values after
    /// construction.
    /// </summary>
    public Shotgun()
    {
        useRayCast = true;
        pelletDisplayDist = 100;
        bulletLimit = -1;
        shatterForce = .5f;
        skillTimer = skillTime;
        pullTime = .2f;
    }
    
    /// <summary>
    /// Picks a random tilt up to angle degrees and a random direction around the axis, then builds
    /// a unit vector tilted that far from +Z and rotates it into targetDirection. For example, a 6
    /// degree tilt gives sin ≈ 0.105 sideways and cos ≈ 0.995 forward, which has length 1. An angle
    /// of 0 returns exact forward.
    /// </summary>
    virtual public Vector3 GetPointOnUnitSphereCap(Quaternion targetDirection, float angle)
    {
        float angleInRad = UnityEngine.Random.Range(0.0f, angle) * Mathf.Deg2Rad;
        Vector2 pointOnCircle = (UnityEngine.Random.insideUnitCircle.normalized) * Mathf.Sin(angleInRad);
        Vector3 localDirection = new Vector3(pointOnCircle.x, pointOnCircle.y, Mathf.Cos(angleInRad));
        return targetDirection * localDirection;
    }

    virtual public void Awake() {
		canvas = GameObject.Find ("InGameCanvas");
		pullButton = GameObject.Find("ButtonPull");
	}
    
    // Use this for initialization
    virtual public void Start() {
        Messenger.instance.Listen("fire",this);
        
        skeetStart = new Vector3(5,2,0);

        Messenger.instance.Listen("gameMode",this);
        Messenger.instance.Listen("reload", this);
        Messenger.instance.Listen("pullButtonPressed", this);
        Messenger.instance.Listen("endOfRound", this);
        Messenger.instance.Listen("specialSkeetHit", this);
    }

    virtual public void Update() {
		// While paused the timer is held at pullTime, so firing stays blocked for 0.2 s after
		// unpausing.
		pullTimer -= Time.deltaTime;

		if (GameSettings.paused) {
			pullTimer = pullTime;
		}

        if(shouldDisplayFireButton)
		{
			if(!GameSettings.paused && !pullButton.activeSelf)
			{
				if(Input.GetButtonDown("Jump") || Input.GetButtonDown("Submit"))
				{
					//this code was put in to stop the pull button from firing
					if(!(pullTimer >= 0))
						Fire();
				
				}
			}
		}

        // Counts up only until it reaches skillTime; a hitting shot resets it to 0.
        if((skillTimer < skillTime ))
            skillTimer+=Time.deltaTime;
    }

    virtual public bool IsSkillShot()
    {
        float angleDiff = Quaternion.Angle(transform.rotation, (Quaternion) lastRotation);
        // Degrees per second since the last hit. For example, 15 degrees in 0.3 s gives 50, which
        // passes both the 2.5 degree and 20 deg/s checks.
        skillSpeed = (angleDiff/skillTimer);
        bool isSkillShot;
        if(gameMode ==2)
            isSkillShot = (skeetsRemaining <=1);
        else
        {
            isSkillShot = (skillTimer<skillTime);
           
            if(isSkillShot)
                isSkillShot = (angleDiff > skillMinAngle);

            if(isSkillShot)
                isSkillShot = (skillSpeed > skillMinSpeed);
        }

        return isSkillShot;
    }

    virtual public void MakeSkillCam(Transform target)
    {
        Transform sCam = Instantiate(skillCam, transform.position, transform.rotation);
        SkillShotAnimation skillAnimation = sCam.GetComponent<SkillShotAnimation>();
        skillAnimation.targetObj = target;
        Vector3 dir = (target.position - transform.position).normalized;

        // The camera target sits 2.4 to 5.5 units to a random side of the aim line, up to 1 unit
        // up or down, and 1 unit past the target. With dir = (0,0,1), Cross(up, dir) = (1,0,0), so
        // side 3 places it 3 units along +X.
        float side = UnityEngine.Random.Range(2.4f,5.5f);
        if(UnityEngine.Random.Range(0.0f, 1.0f)<0.5f)
            side = -1* side;

        skillAnimation.targetPos = target.position + Vector3.up * UnityEngine.Random.Range(-1.0f, 1.0f) + side * Vector3.Cross(Vector3.up, dir) + dir;
        skillAnimation.Animate();

    }
    
    virtual public void Fire()
    {
        // A dry-shot sound plays only when the shells are empty; with the safety on, pressing fire
        // stays silent.
        if(bulletLimit!=0&&!safety)
        {
            GetComponent<AudioSource>().PlayOneShot(shotgunFire);
            new MessageKickBack();
            // The shells are hidden before the decrement: at 2 shell 2 is hidden, and the next
            // shot at 1 hides shell 1.
            if(bulletLimit==2)
                hideShell2();
            else if(bulletLimit==1)
                hideShell1();
            bulletLimit--;
            
            // Sure shot skips the pellets, ray tests, money and skill logic.
            if(isSureShot)
            {new MessageDestroy();}
            else
            { 
                // All pellets of this shot spread around this one shared offset direction.
                Vector3 newCoor = GetPointOnUnitSphereCap(transform.rotation, gunOffsetAngle);
                Quaternion rotation = Quaternion.FromToRotation(transform.forward, newCoor);
                skeetsHit = 0;
                for(int i=0;i<pelletNum;i++)
                {
					
                    newDir = GetPointOnUnitSphereCap(transform.rotation * rotation, pelletSpread * scatterAmount);

                    // Rigid pellets spawn 4 units ahead and are pushed by pelletSpeed. Otherwise a
                    // purely visual pellet is placed pelletDisplayDist along its ray with its
                    // Rigidbody removed. Hits come only from the raycast either way.
                    if(useRigidPellets)
                    {
                        instancePelletR = Instantiate(prefabPellet, transform.position + 4 * newDir, transform.rotation);
                        instancePelletR.transform.localScale = instancePelletR.transform.localScale * pelletSize;
                    
                        instancePelletR.GetComponent<Rigidbody>().AddForce(newDir * pelletSpeed);
                    }
                    else
                    {
                        instancePelletR = Instantiate(prefabPellet, transform.position + (newDir*pelletDisplayDist),  transform.rotation);
                        instancePelletR.transform.localScale = instancePelletR.transform.localScale * pelletSize;
                        Destroy(instancePelletR.GetComponent<Rigidbody>());
                    }

                    // HitTest moves a hit target to layer 0 at once, so later pellets in the same
                    // shot cannot count it again.
                    if(useRayCast && HitTest(transform.position, newDir))
                        skeetsHit +=1;
                    
                }

                if(skeetsHit>0)
                 {
                     // Money rises by 2 to the power skeetsHit: 1 hit adds 2, 2 hits add 4, 3 hits
                     // add 8.
                     PlayerPrefs.SetInt("gameMoney", (int)(PlayerPrefs.GetInt("gameMoney",0) + (1 * Mathf.Pow(2,skeetsHit))));
                    // The check needs the previous shot to have hit as well; mode 2 still gets the
                    // camera but no text or score report.
                    if(lastHit && IsSkillShot())
                    {
                        if(gameMode!=2)
                        {
                            new MessageShowText("Skill Shot! Speed: " + skillSpeed.ToString("00") +" deg/s", 2,1);
                            new MessageReportScores(0,11,(int) skillSpeed);
                        }
                        MakeSkillCam(lastSkeetSmoke);
                    }

                    // This shot's state is saved for the next shot's skill check.
                    lastHit = true;
                    lastRotation = transform.rotation;
                    skillTimer = 0;
                 }
                else
                    lastHit = false;

				new MessageSkeetsHit(skeetsHit);
            }
        }
		else
		{
			if(!safety)
			GetComponent<AudioSource>().PlayOneShot(dryShot);
		}
    }

    virtual public void ShatterSkeet(Transform skeetObj, Vector3 impactPos)
    {

        // Both fragment prefabs copy the skeet's pose and velocity, so the pieces continue its
        // flight.
        Transform fragInstance = Instantiate(skeetFrags, skeetObj.position, skeetObj.rotation);
        fragInstance.localScale = skeetObj.localScale;
        fragInstance.GetComponent<Rigidbody>().velocity = skeetObj.GetComponent<Rigidbody>().velocity;
        fragInstance.GetComponent<Rigidbody>().angularVelocity = skeetObj.GetComponent<Rigidbody>().angularVelocity;

        Transform detailFragInstance = Instantiate(skeetDetailFrags, skeetObj.position, skeetObj.rotation);
        detailFragInstance.GetComponent<Rigidbody>().velocity = skeetObj.GetComponent<Rigidbody>().velocity;


        Color callingObjColor = new Color();
        // The last renderer visited supplies the colour given to all fragments.
        foreach (Renderer rendIter in skeetObj.GetComponentsInChildren(typeof(Renderer)))
        {
            callingObjColor = rendIter.material.color;
        }

        foreach (Renderer rendIter in fragInstance.GetComponentsInChildren(typeof(Renderer)))
        { 
            rendIter.material.color = callingObjColor;
        }

        foreach (ParticleSystemRenderer rendIter in detailFragInstance.GetComponentsInChildren(typeof(ParticleSystemRenderer)))
        { 
            rendIter.material.color = callingObjColor;
        }


        ArrayList primShards = new ArrayList();
        // One random offset of up to 0.1 per axis is shared by every shard and shifts the
        // explosion centre.
        Vector3 rndPos = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f)) * .1f;
        foreach(Transform iter in fragInstance)
        {
            iter.GetComponent<Rigidbody>().velocity = skeetObj.GetComponent<Rigidbody>().velocity;
            iter.GetComponent<Rigidbody>().angularVelocity = skeetObj.GetComponent<Rigidbody>().angularVelocity;

            primShards.Add(iter);

            iter.GetComponent<Rigidbody>().AddExplosionForce(shatterForce, fragInstance.transform.position + rndPos, 3, 0, ForceMode.Impulse);
        }

        //clear shard parents
        foreach(Transform shard in primShards)
        {
            shard.parent = null;
        }

        Destroy(skeetObj.gameObject);
    }
    
    virtual public bool HitTest(Vector3 rayPos, Vector3 rayDir)
    {
        // Only layer 8 is tested, at unlimited range.
        int layerMask = 1 << 8;
        if(Physics.Raycast(rayPos, rayDir, out hit, Mathf.Infinity, layerMask))
        {
            other = hit.collider;
            if (other.gameObject.CompareTag("Target"))
            {
				SkeetDown skeetDown = other.gameObject.GetComponent<SkeetDown>();
				skeetsRemaining = TurnManager.skeetsBeforeFade;
                new MessageScorePoints(1);
                new MessageSkeetDown(0);
                // Moving the target to layer 0 takes it out of later raycasts.
                other.gameObject.layer =0;
                
                if(skeetDown.specialFlag>0)
			    {
				    new MessageSetSpecial(skeetDown.specialFlag);
                    new MessageSpecialSkeetHit(skeetDown.specialFlag);
                    playSpecialSound(skeetDown.specialFlag);
                    if(skeetDown.specialFlag== 3)
                    {
                        ducksHit+=1;
                        // The equality test fires the achievement once, on the 30th duck hit by
                        // this instance.
                        if(ducksHit == 30)
                            new MessageAchievement("Duck Hunter",1);
                    }
                    if(skeetDown.specialFlag == 2)
                    {
                        // Delivers uniqueFlag to every component on this GameObject that has a
                        // UniqueDown method.
                        this.SendMessage("UniqueDown", skeetDown.uniqueFlag);
                    }
			    }
                // Flag 1 gets no smoke and leaves lastSkeetSmoke unchanged.
                if(skeetDown.specialFlag!=1)
                {
                    // instantiate at position of shttle
                    Transform smokeInstance = Instantiate(smokePrefab);
                    smokeInstance.transform.position = other.transform.position;
				    lastSkeetSmoke = smokeInstance;
                }

                if(skeetDown.isSkeet) ShatterSkeet(other.transform, hit.point);
                else Destroy(other.gameObject);
                
                return true;
            }
            else if (other.gameObject.CompareTag("Bomb"))
            {
				print ("trying to play bomb sound");
                
                playSpecialSound(10);
                // A bomb hit never counts toward skeetsHit. It is untagged, turned into a trigger
                // and hidden so it stops acting as a bomb.
                other.gameObject.tag = "Untagged";
                other.gameObject.GetComponent<SphereCollider>().isTrigger = true;
                other.gameObject.GetComponent<Renderer>().enabled = false;
                bombsHit+=1;
                if(bombsHit == 5)
                    new MessageAchievement("Bomberman",1);
                if(bombsHit == 10)
                    new MessageAchievement("Super Bomberman",1);

                return false;
            }
			
            // The ray hit a layer 8 object that is neither Target nor Bomb, which counts as a
            // miss.
            return false;
         
        }
		
        return false;
    }

    /// <summary>
    /// Flag 10 is passed only by bomb hits; flags not listed here stay silent.
    /// </summary>
    virtual public void playSpecialSound(int flag)
    {
        if(flag == 3)
            GetComponent<AudioSource>().PlayOneShot(duckSound);
        else if(flag == 6)
		    GetComponent<AudioSource>().PlayOneShot(slowTimeSound);
        else if(flag == 10)
		    GetComponent<AudioSource>().PlayOneShot(bombSound);
	    else if(flag == 1)
		    GetComponent<AudioSource>().PlayOneShot(bubbleSound);
        else if(flag == 8)
		    GetComponent<AudioSource>().PlayOneShot(curseSound);
        else if(flag == 7)
		    GetComponent<AudioSource>().PlayOneShot(healthUp);
        else
        {
        }
    }

    virtual public void hideShell1()
    {
        // Both tagged objects must exist, since their renderers are toggled without checks.
        GameObject shell1 = GameObject.FindWithTag("shell1");
        GameObject shellEnd = GameObject.FindWithTag("shellEnd1");

        shell1.GetComponent<Renderer>().enabled = false;
        shellEnd.GetComponent<Renderer>().enabled = false;
    }

    virtual public void showShell1()
    {
        GameObject shell1 = GameObject.FindWithTag("shell1");
        GameObject shellEnd = GameObject.FindWithTag("shellEnd1");

        shell1.GetComponent<Renderer>().enabled = true;
        shellEnd.GetComponent<Renderer>().enabled = true;
    }

    virtual public void hideShell2()
    {
        GameObject shell2 = GameObject.FindWithTag("shell2");
        GameObject shellEnd = GameObject.FindWithTag("shellEnd2");

        shell2.GetComponent<Renderer>().enabled = false;
        shellEnd.GetComponent<Renderer>().enabled = false;
    }

    virtual public void showShell2()
    {
        GameObject shell2 = GameObject.FindWithTag("shell2");
        GameObject shellEnd = GameObject.FindWithTag("shellEnd2");

        shell2.GetComponent<Renderer>().enabled = true;
        shellEnd.GetComponent<Renderer>().enabled = true;
    }

    virtual public void _SpecialSkeetHit(MessageSpecialSkeetHit msg)
    {
        int special = msg.special;
        playSpecialSound(special);
    }

    /// <summary>
    /// Routes a fire message into the same Fire used by keyboard input.
    /// </summary>
    virtual public void _Fire(MessageFire msg) {
        Fire();
    }

	virtual public IEnumerator _Reload(MessageReload msg)
	{
		// In mode 0 the shells reappear 0.3 s after the message, with the safety on until the pull
		// button is pressed.
		yield return new WaitForSeconds(.1f);

        if(gameMode == 0)
        {
		    GetComponent<AudioSource>().PlayOneShot(reloadSound);
            yield return new WaitForSeconds(.2f);
		
		    showShell1();
		    showShell2();
		    bulletLimit = 2;
		    safety = true;

            shouldDisplayFireButton = true;
        }
        else
        {
            bulletLimit = -1;
            safety = false;
        }
	}

	virtual public void _PullButtonPressed(MessagePullButtonPressed msg){
		// This starts the 0.2 s window in which Update ignores fire keys, and it releases the
		// safety.
		pullTimer = pullTime;
		shouldDisplayFireButton = true;
		safety = false;
	}

	virtual public void _GameMode(MessageGameMode msg) {
        gameMode = msg.gameMode;
        // Uses the same split as _Reload, but without sound, delay or shell display.
        if(msg.gameMode==0)	
        {
            bulletLimit = 2;
		    safety = true;
        }
        else
        {
            bulletLimit = -1;
            safety = false;
        }
    }

    virtual public void _EndOfRound(MessageEndOfRound msg)
    {
        // The field is static, so this stops keyboard firing for every Shotgun instance.
        shouldDisplayFireButton = false;
    }
}
