/*
 * Only in game mode 0, shows the title text on the first frame. Once the 4-second counter has run
 * out, it shows the intro text once, unless location is 4. gameMode and location are updated by
 * the two handlers registered in Start.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SceneStart : MonoBehaviour {
	public string title;
	string introText = "Top 2 Advance";
	bool didShowTitle;
	bool didShowIntroText;
	float counter = 4f;
	int gameMode;
	int location;
	public virtual void Start() {
		Messenger.instance.Listen("gameMode", this);
		Messenger.instance.Listen("location", this);
	}

	public virtual void Update() {
		if (gameMode == 0) {
			if (!didShowTitle) {
				new MessageShowText(title, 2, 1);
				didShowTitle = true;
				new MessageSceneDidStart();
			} else if (!didShowIntroText && !(counter > 0)) {
				// didShowIntroText is set even when the text is skipped, so this branch runs only
				// once.
				if (location != 4) {
					new MessageShowText(introText, 2, 1);
				}
				didShowIntroText = true;
				counter = 2f;
			}
			// The counter keeps falling every frame in mode 0, including after both texts have
			// been shown.
			counter -= Time.deltaTime;
		}
	}

	public virtual void _GameMode(MessageGameMode msg) {
		gameMode = msg.gameMode;
	}

	public virtual void _Location(MessageLocation msg) {
		location = msg.location;
	}

	public virtual void Main() {
	}
}
