/*
 * Plays a recoil on a gun when a kickback message arrives and throws a shell from it. Start
 * detaches the shell object and stores its pose relative to the gun; _KickBack starts a frame
 * counter and launches the shell; Update moves through the jerk frames, then the return frames,
 * then the reset.
 */
using UnityEngine;

[System.Serializable]
public class Kickback : MonoBehaviour {

	public bool returnToStart = true;
  public Transform shellEject;
	int tilt;

	Vector3 jerkVec;
	int jerkAnim;
	int retAnim; 
	float retRatio;
	int anim;
	Quaternion startTransform;

    public Vector3 ejectionImpulse = new Vector3(0.3f, 0.3f, 0.3f);
    public Vector3 ejectionStartPos;
    Quaternion ejectionStartRot;

    public void Start () {

		Messenger.instance.Listen("kickback", this);
		
		anim = 0;
		
		// Local offset applied on each jerk frame and undone over the return frames, here (0,
		// -0.08, 0.02).
		jerkVec = new Vector3(0,-.4f , 0.1f)*0.2f;
		
		jerkAnim = 2;
		retAnim = 7;
		
		startTransform = transform.localRotation;
		
		// Return rotation per frame, 2/7 of a degree, so seven return frames undo exactly the two
		// 1° jerk frames.
		retRatio = jerkAnim;
		retRatio /= retAnim;
        // Relative to the gun, as _KickBack composes it with the gun's rotation at that time.
        ejectionStartRot = Quaternion.Inverse(transform.rotation) * shellEject.rotation;
        // Detached so the launched shell flies on its own instead of following the gun.
        shellEject.parent = null;
        shellEject.gameObject.SetActive(false);
	
	}

    public void Update()
    {
        // With jerkAnim 2 and retAnim 7, anim values 1–2 jerk, 3–9 return, and at 10 the else
        // branch resets.
        if (anim > 0 && anim <= jerkAnim)
        {

        transform.RotateAround(transform.parent.position, Vector3.left, 1);

        transform.position += transform.TransformDirection(jerkVec);	

			anim++;
	
        }
        else if (anim > jerkAnim && anim <= (jerkAnim + retAnim))
        {
        	
            transform.position -=  transform.TransformDirection(jerkVec)*jerkAnim/retAnim;
            transform.RotateAround(transform.parent.position, Vector3.right, retRatio);

            anim++;
	    }
	    else
	    {	

            // The else branch also runs on every idle frame, so the start rotation is held while
            // anim is 0.
            if (returnToStart)
                transform.localRotation = startTransform;
					
            anim = 0;

        }    
        
    }
	
    public void _KickBack(MessageKickBack msg) {
		

		// A kickback that arrives while a recoil is still running is ignored.
		if(anim == 0){
			anim = 1;

            shellEject.gameObject.SetActive(true);
            shellEject.position = transform.TransformPoint(ejectionStartPos);
            shellEject.rotation = transform.rotation * ejectionStartRot;

            // Needs a Rigidbody on the shell; the impulse points in the gun's local directions.
            shellEject.GetComponent<Rigidbody>().AddForce(transform.TransformDirection(ejectionImpulse), ForceMode.Impulse);           

        }
		
	}

}
