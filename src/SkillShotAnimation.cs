/*
 * Flies the object in a straight line from its current position to targetPos while global time is
 * slowed, then restores time and destroys the object. Animate records the start position and runs
 * AnimateTowards. That coroutine covers 0 to ratioPoint of the path in animTime1 and the rest in
 * animTime2, facing targetObj the whole way. It then removes the camera and ramps Time.timeScale
 * back up over animTime2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[Serializable]
public class SkillShotAnimation  : MonoBehaviour {
    public	 Vector3 targetPos= Vector3.zero;

    public	 Transform targetObj= null;

    private	 Vector3 startPos = Vector3.zero;

    public	 float animationTime1= 0.1f;

    public	 float animationTime2= 0.3f;

    public	 float normalTime= 1.8f;

    public	 float slowTime= 0.2f;

    public	 float slowTimeScale= 0.005f;

    public	 float transitionSteps= 10f;

    public	 float ratioPoint= 0.9f;

    public virtual void Start ()
    {
    }

    public virtual void Update ()
    {
    }

    public virtual void Animate ()
    {
		startPos = transform.position;

		StartCoroutine(AnimateTowards(animationTime1,animationTime2,ratioPoint));
    }

    /// <summary>
    /// Timers advance by scaled Time.deltaTime, so at the default scale of 0.005 an animTime1 of
    /// 0.1 lasts about 20 real seconds.
    /// </summary>
    public virtual IEnumerator AnimateTowards (float animTime1, float animTime2, float ratioPoint)
    {
		Time.timeScale = slowTimeScale;

        float timer = 0;		
		Vector3 dir = targetPos - startPos;
		
		while (timer < animTime1) {
			transform.position = startPos + Mathf.Lerp(0, ratioPoint, timer / animTime1) * dir;
			
			// targetObj must be assigned before Animate is called.
			transform.rotation = Quaternion.LookRotation(targetObj.position - transform.position);
			
			timer += Time.deltaTime;
			yield return null;
		}
		
		timer = 0;
		
		while (timer < animTime2) {
			transform.position = startPos + Mathf.Lerp(ratioPoint, 1f, timer / animTime2) * dir;
			
			transform.rotation = Quaternion.LookRotation(targetObj.position - transform.position);
			
			timer += Time.deltaTime;
			yield return null;
		}

		var cam= GetComponent<Camera>();

		Destroy(GetComponent<FlareLayer>());
		Destroy(GetComponent<GUILayer>());
		Destroy(cam);

		float targetTimeScale= Time.timeScale;

		timer=0;
		
		while (timer < animTime2) {

			//Slow time
			if(SkeetShot.slowTimeMode)
				targetTimeScale		= SkeetShot.slowTimeVal;
			else
				targetTimeScale		= 1f;

			// As the scale rises, deltaTime grows with it, so this ramp speeds up toward its end.
			Time.timeScale		= Mathf.Lerp(slowTimeScale, targetTimeScale, timer / animTime2);
			timer               += Time.deltaTime;
			yield return null;
        }

		// The loop exits before the lerp fraction reaches 1, so the final scale is set exactly
		// here.
		if(SkeetShot.slowTimeMode)
			Time.timeScale		= SkeetShot.slowTimeVal;
		else
			Time.timeScale		= 1f;
		
		Destroy(gameObject);
    }

    public virtual void Main ()
    {
    }
}
