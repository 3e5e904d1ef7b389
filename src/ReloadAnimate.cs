/*
 * Plays a reload motion once it is triggered. For 10 frames each it moves the object by a small
 * offset and then by a larger one, along the object's own axes. It then undoes the large offset
 * and the small one for 10 frames each, which returns the object to its start if its orientation
 * has not changed meanwhile.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ReloadAnimate : MonoBehaviour {
	public bool returnToStart = true;
	int tilt;
	Vector3 lightTranslate;
	Vector3 grossTranslate;
	int stage1;
	int stage2;
	int stage3;
	int stage4;
	int anim;
	public virtual void Start() {
		// _Reload is the handler that starts the sequence.
		Messenger.instance.Listen("reload", this);
		anim = 0;
		stage1 = 10;
		stage2 = 20;
		stage3 = 30;
		stage4 = 40;
		lightTranslate = new Vector3(0f, -0.1f, 0.025f);
		grossTranslate = new Vector3(0f, -0.4f, 0.1f);
	}

	public virtual void Update() {
		if (anim > 0 && anim <= stage1) {
			transform.position = transform.position + transform.TransformDirection(lightTranslate);
			anim++;
		} else if (anim > stage1 && anim <= stage2) {
			transform.position = transform.position + transform.TransformDirection(grossTranslate);
			anim++;
		} else if (anim > stage2 && anim <= stage3) {
			transform.position = transform.position - transform.TransformDirection(grossTranslate);
			anim++;
		} else if (anim > stage3 && anim <= stage4) {
			transform.position = transform.position - transform.TransformDirection(lightTranslate);
			anim++;
		} else {
			anim = 0;
		}
	}

	public virtual void _Reload(MessageReload msg) {
		// Triggers that arrive while the sequence is running are ignored.
		if (anim == 0) {
			anim = 1;
		}
	}

	public virtual void Main() {
	}
}
