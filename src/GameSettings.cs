/*
 * Holds game settings that persist across scenes. On Awake it reads the ads flag and seeds
 * starting money from PlayerPrefs, and keeps the first instance in the static fields. After Start
 * registers it with Messenger, the handlers store difficulty, mode and location. Choosing a
 * location sets gravity, saves prefs and loads the scene whose index equals the location. At scene
 * start it builds messages from the stored values. Purchases write to PlayerPrefs directly.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameSettings : MonoBehaviour
{
    [NonSerialized]
    public static bool paused;

    [NonSerialized]
    public static GameSettings instance;

    [NonSerialized]
    public static GameSettings use;

    public UnityEngine.UI.Button removeAdsButton;

    public int difficultyLevel;

    public int gameMode;

    public int location;

    public virtual void Awake()
    {
        const bool defaultValue = true;

        // The flag is re-read only while it is true, so a false value set earlier in the session
        // is kept. A missing key reads as 1, which means ads are shown.
        if (StaticVars.showAds == defaultValue)
        {
            StaticVars.showAds = (PlayerPrefs.GetInt("ShowAds", 1) == 1);
        }
        if (StaticVars.showAds == defaultValue)
        {
            removeAdsButton.gameObject.SetActive(true);
        }
        // A value of -1 means no money has been saved yet. The seed is 10000 plus 10 per
        // SkeetsHit, so 25 hits give 10250.
        if (PlayerPrefs.GetInt("gameMoney", -1) == -1)
        {
            PlayerPrefs.SetInt("gameMoney", 10000 + PlayerPrefs.GetInt("SkeetsHit", 0) * 10);
        }
        if (instance== null)
        {
            instance = this;
            use = this;
        }
        else
        {
            // Later copies destroy their own GameObject, so the static fields keep pointing at the
            // first instance.
            UnityEngine.Object.Destroy(gameObject);
        }
        DontDestroyOnLoad(this);
    }

    public virtual void Start()
    {
        Messenger.instance.Listen("setDifficultyLevel", this);
        Messenger.instance.Listen("setGameMode", this);
        Messenger.instance.Listen("setLocation", this);
        Messenger.instance.Listen("sceneDidStart", this);
        Messenger.instance.Listen("menuButtonPressed", this);
    }

    public virtual void Update()
    {
    }

    public virtual void PurchasedRemoveAds()
    {
        StaticVars.showAds = false;
        PlayerPrefs.SetInt("ShowAds", 0);
        SendMessage("HideInventoryBanner2", SendMessageOptions.DontRequireReceiver);
        SendMessage("HideGalaxyMapBanner", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void PurchasedGameMoney(int gameMoney)
    {
        // If the key is missing it counts as 0, so the purchase amount becomes the whole balance.
        PlayerPrefs.SetInt("gameMoney", PlayerPrefs.GetInt("gameMoney", 0) + gameMoney);
    }

    public virtual void _SceneDidStart(MessageSceneDidStart msg)
    {
        new MessageDifficultyLevel(difficultyLevel);
        new MessageGameMode(gameMode);
        new MessageLocation(location);
        // Modes 1 and 2 remove the CartridgeViewer object from the new scene.
        if (gameMode == 1 || gameMode == 2)
        {
            var inventoryView = GameObject.Find("CartridgeViewer");
            if (inventoryView && inventoryView != null)
            {
                UnityEngine.Object.Destroy(inventoryView);
            }
        }
    }

    public virtual void _SetDifficultyLevel(MessageSetDifficultyLevel msg)
    {
        difficultyLevel = RuntimeServices.UnboxInt32(msg.difficultyLevel);
    }

    public virtual void _SetGameMode(MessageSetGameMode msg)
    {
        gameMode = RuntimeServices.UnboxInt32(msg.gameMode);
    }

    public virtual void _SetLocation(MessageSetLocation msg)
    {
        SendMessage("ShowSmartBanner", SendMessageOptions.DontRequireReceiver);
        location = RuntimeServices.UnboxInt32(msg.location);
        // Location 8 gets a gravity of -1, while every other location gets -6.
        if (location == 8)
        {
            Physics.gravity = new Vector3(0, -1.0f, 0);
        }
        else
        {
            Physics.gravity = new Vector3(0, -6, 0);
        }
        // Prefs are saved before the scene load, so pending values are written first.
        PlayerPrefs.Save();
        Application.LoadLevel(location);
    }

    public virtual void _MenuButtonPressed(MessageMenuButtonPressed msg)
    {
        SendMessage("HideSmartBanner", SendMessageOptions.DontRequireReceiver);
    }
    public virtual void OnApplicationPause(bool pauseState)
    {
        BackButtonBehavior.Pause(pauseState);
        // The static flag mirrors the application's pause state for other code to read.
        paused = pauseState;
    }

    public void Main()
    {
    }
}
