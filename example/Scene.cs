// The game's scene, built from its real classes as Unity would load it. Everything is made under an inactive root
// that is activated once it is wired, so that every Awake sees its fields. UI objects are blank placeholders with
// the components that the scripts look up on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Load builds the whole scene in one call and keeps Canvas for the host's screen printer and for
/// Label, Icon and Fill, which parent their objects under it.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Mode names in the order of GameScene.m_modes; each one also names its object, picks its
    /// colours by index and gives a leaderboard id.
    /// </summary>
    static readonly string[] s_modes = { "Quick", "Vanilla", "Endurance", "All Night Long", "Multipop", "Strongman", "On The Edge", "Just The Tip", "Level" };
    /// <summary>
    /// Names of Canvas's direct children that start switched off, taking their own children with
    /// them.
    /// </summary>
    static readonly string[] s_hidden = { "blackScreen", "tutorialScreen", "timesUp", "levelWon", "itemAvailableText", "shopUI", "comboBar", "shakeBar", "countdownTimer", "objectNoInternet", "rewardPopup", "rewardSuccessPopup" };

    /// <summary>What the player sees: the texts, buttons, labels and panels under it.</summary>
    public static Transform Canvas { get; private set; }

    /// <summary>
    /// Order matters: references are wired by hand, Fill fills what is still empty, the listed
    /// panels are hidden, and only then is the root activated.
    /// </summary>
    public static GameScene Load()
    {
        var root = new GameObject("Scene");
        root.SetActive(false);
        // Canvas is set before anything else because Label, Icon and Fill parent their objects
        // under it.
        Canvas = Make("Canvas", root.transform).transform;
        Transform effects = Make("Effects", root.transform).transform;

        // This is the only Camera that Load adds, so Camera.main finds it once the root is active.
        Camera camera = Make("Main Camera", root.transform).AddComponent<Camera>();
        GameScene game = Make("GameScene", root.transform).AddComponent<GameScene>();
        game.m_objectCamera = camera.gameObject;
        game.m_stopColor = new Color(0.9f, 0.2f, 0.2f);
        game.m_readyColor = new Color(1, 0.8f, 0.1f);
        game.m_goColor = new Color(0.2f, 0.9f, 0.3f);
        // Levels.txt is read from the program's base directory, not from dataPath; if the file is
        // missing this throws and Load fails.
        game.m_levelTextFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Levels.txt")));
        game.m_listPrices = new List<int> { 100, 250, 500, 1000, 2500 };
        // Multipliers that aren't set stay at 1: RED_CAN has shake 1.5 and volume 1.25, with
        // drain, time and coins at 1. GOLD_BOTTLE is the only skin with isACan false.
        game.m_shakeSkins = new List<ShakeSkin>
        {
            Skin("DEFAULT_CAN", "Classic Can", true, new ShakeStats()),
            Skin("RED_CAN", "Red Can", true, new ShakeStats { shakeModifier = 1.5f, volumeModifier = 1.25f }),
            Skin("BLUE_CAN", "Blue Can", true, new ShakeStats { shakeModifier = 0.75f, drainModifier = 0.5f, coinsModifier = 2 }),
            Skin("GOLD_BOTTLE", "Gold Bottle", false, new ShakeStats { timeModifier = 1.5f, drainModifier = 1.5f, coinsModifier = 3 }),
        };

        var gameMgr = Make("ZGameMgr", root.transform).AddComponent<ZGameMgr>();
        gameMgr.FOLLOWUS_URL_ANDROID = "https://example.com/shakethecan/follow";
        gameMgr.LIKEUS_URL_ANDROID = "https://example.com/shakethecan/like";
        gameMgr.RATEUS_URL_ANDROID = "https://example.com/shakethecan/rate";
        gameMgr.MOREGAMES_URL_ANDROID = "https://example.com/games";
        gameMgr.GAME_HASHTAG = "#ShakeTheCan";
        // Filled in the mode loop below, so entry i belongs to m_modes[i].
        gameMgr.m_listLeaderboard = new List<ZLeaderboardEntry>();

        Transform modes = Make("Modes", root.transform).transform;
        game.m_modes = new GameMode[s_modes.Length];
        for (int i = 0; i < s_modes.Length; i++)
        {
            var mode = Make(s_modes[i], modes).AddComponent<ShakeGameMode>();
            mode.modeName = s_modes[i];
            mode.displayName = s_modes[i].ToUpperInvariant();
            // For i = 2 (Endurance) bgColor is (0.2, 0.5, 0.8) and particleColor is (1, 0.2, 0.2);
            // at i = 8 (Level) the background is (0.8, 0.5, 0.2).
            mode.bgColor = new Color(0.1f * i, 0.5f, 1 - 0.1f * i);
            mode.particleColor = new Color(1, 0.1f * i, 0.2f);
            // For "All Night Long" this gives leaderboard_all_night_long.
            mode.leaderboardAndroid = "leaderboard_" + s_modes[i].ToLowerInvariant().Replace(' ', '_');
            game.m_modes[i] = mode;
            gameMgr.m_listLeaderboard.Add(new ZLeaderboardEntry { saveName = "Best " + s_modes[i] });
        }

        GameObject can = Make("can", Canvas, true);
        // The same Shakeable is stored on GameScene and later filled by Fill.
        Shakeable shaker = game.shaker = can.AddComponent<Shakeable>();
        can.AddComponent<Image>();
        can.AddComponent<AudioSource>();
        shaker.anim = can.AddComponent<Animator>();
        shaker.mc = camera;
        shaker.progressBar = Make("progressBar", Canvas, true).AddComponent<Image>().transform;
        shaker.containerWorth = Label("containerWorth", Canvas);
        shaker.sunrays = Make("sunrays", Canvas).AddComponent<Animator>().gameObject;
        shaker.logosBG = Make("logosBG", Canvas).AddComponent<Animator>().gameObject;
        // One object serves as both GameScene.m_shakeBar and Shakeable.shakeConsistencyBar; its
        // name is in s_hidden, so it and its three zone children start off.
        game.m_shakeBar = shaker.shakeConsistencyBar = Make("shakeBar", Canvas);
        // The cast to RectTransform needs rect = true in Make; with a plain Transform it would
        // throw InvalidCastException.
        shaker.dangerZone = (RectTransform)Make("dangerZone", game.m_shakeBar.transform, true).AddComponent<Image>().transform;
        shaker.safeZone = (RectTransform)Make("safeZone", game.m_shakeBar.transform, true).AddComponent<Image>().transform;
        shaker.arrow = (RectTransform)Make("arrow", game.m_shakeBar.transform, true).transform;
        game.m_comboBar = Make("comboBar", Canvas);
        shaker.comboBar = Make("comboFill", game.m_comboBar.transform).transform;
        shaker.comboText = Label("comboText", game.m_comboBar.transform);

        game.m_coinBar = Make("coinBar", Canvas).AddComponent<Animator>().transform;
        game.m_coinsText = Label("coinsText", Canvas);
        game.m_coinsText.gameObject.AddComponent<Animator>();
        game.m_shopButton = Make("shopButton", Canvas).AddComponent<Animator>().gameObject;
        game.m_upgradeButton = Make("upgradeButton", Canvas);
        game.m_upgradePrice = Label("upgradePrice", game.m_upgradeButton.transform);
        game.m_modeButtonsObject = Make("modeButtons", Canvas);
        game.m_leftModeText = Label("leftModeText", game.m_modeButtonsObject.transform);
        game.m_rightModeText = Label("rightModeText", game.m_modeButtonsObject.transform);
        game.m_TimerObject = Make("timer", Canvas).transform;
        game.m_Timebar = Make("timeBar", game.m_TimerObject).AddComponent<Animator>().transform;
        game.m_Timetext = Label("timeText", game.m_TimerObject);
        // Each Icon is a Canvas child named name + "Icon", with a Text child named name + "Text"
        // passed back through out straight into GameScene's field.
        game.m_shakeValueIcon = Icon("shakeValue", out game.m_shakeValueText);
        game.m_shakeVolumeIcon = Icon("shakeVolume", out game.m_shakeVolumeText);
        game.m_shakeDrainIcon = Icon("shakeDrain", out game.m_shakeDrainText);
        game.m_timeModIcon = Icon("timeMod", out game.m_timeModText);
        game.m_coinModIcon = Icon("coinMod", out game.m_coinModText);

        // shopUI is in s_hidden, so the vending machine and skin buttons below start hidden with
        // it.
        game.m_shopUI = Make("shopUI", Canvas);
        game.m_shopListUI = Make("shopList", game.m_shopUI.transform).transform;
        game.m_vendingMachineUI = Make("vendingMachine", game.m_shopUI.transform);
        game.m_vendingMachineUI.AddComponent<Animator>();
        game.m_vendingMachineUI.AddComponent<Unlocker>();
        // One SkinButton and ShopLock pair per skin, linked by id. Only DEFAULT_CAN's lock object
        // starts inactive.
        foreach (ShakeSkin skin in game.m_shakeSkins)
        {
            var button = Make("skin " + skin.id, game.m_shopUI.transform).AddComponent<SkinButton>();
            button.id = skin.id;
            var shopLock = Make("lock " + skin.id, button.transform).AddComponent<ShopLock>();
            shopLock.id = skin.id;
            shopLock.correspondingSkin = button;
            shopLock.gameObject.SetActive(skin.id != "DEFAULT_CAN");
        }

        // With its parent off, the shop entry stored as m_shopItemUITemplate stays inactive even
        // after the root is activated.
        Transform templates = Make("Templates", root.transform).transform;
        templates.gameObject.SetActive(false);
        var entry = Make("shopEntry", templates).AddComponent<ShopObject>();
        entry.shopObjImage = Make("entryImage", entry.transform).AddComponent<Image>();
        entry.shopObjName = Label("entryName", entry.transform);
        entry.shopObjBackground = Make("entryBackground", entry.transform).AddComponent<Image>();
        entry.lockObject = Make("entryLock", entry.transform);
        entry.price = Label("entryPrice", entry.transform);
        game.m_shopItemUITemplate = entry.transform;

        // The particle objects sit under Effects, not Canvas, so the host's screen walk never
        // lists them.
        game.m_scoreParticles = Make("scoreParticles", effects).AddComponent<ParticleSystem>().gameObject;
        game.m_objectParticleBlood = Make("particleBlood", effects).AddComponent<ParticleSystem>().gameObject;
        game.m_objectParticlePerfect = Make("particlePerfect", effects).AddComponent<ParticleSystem>().gameObject;
        game.m_objectParticleGood = Make("particleGood", effects).AddComponent<ParticleSystem>().gameObject;
        game.m_objectParticleUnlock = Make("particleUnlock", effects).AddComponent<ParticleSystem>().gameObject;
        game.m_topFire = Make("topFire", effects).AddComponent<ParticleSystem>();
        game.m_bottomFire = Make("bottomFire", effects).AddComponent<ParticleSystem>();

        Make("ZCameraMgr", root.transform).AddComponent<ZCameraMgr>();
        Make("ZObjectMgr", root.transform).AddComponent<ZObjectMgr>();
        game.m_objectShop = Make("legacyShop", Canvas).AddComponent<ShopScene>().gameObject;
        Make("decoration", Canvas).AddComponent<Rotator>();
        // The rewards manager shares the shop button object with GameScene.
        var rewards = Make("ZRewardsMgr", root.transform).AddComponent<ZRewardsMgr>();
        rewards.m_shopButton = game.m_shopButton;
        game.m_tutorialScreen = Make("tutorialScreen", Canvas);
        // This is the TutorialHandAnimator that Host.Load finds and sets going after the first
        // frame.
        Make("tutorialHand", game.m_tutorialScreen.transform).AddComponent<SpriteRenderer>().gameObject.AddComponent<TutorialHandAnimator>();

        // Iterates a copy, so objects that Fill creates during the pass aren't visited themselves.
        // Only these four component types are filled; other scripts keep exactly what Load set.
        foreach (GameObject go in new List<GameObject>(EngineLoop.Objects))
            foreach (Type type in new[] { typeof(GameScene), typeof(Shakeable), typeof(ZRewardsMgr), typeof(TutorialHandAnimator) })
                if (go.GetComponent(type) is MonoBehaviour b)
                    Fill(b);
        // Runs after Fill so that popups Fill created under Canvas, such as rewardPopup and
        // rewardSuccessPopup, are hidden too. Only direct children of Canvas are matched.
        foreach (Transform child in Canvas)
            if (Array.IndexOf(s_hidden, child.name) >= 0)
                child.gameObject.SetActive(false);

        // activeInHierarchy becomes true for every object only here, so Camera.main returns null
        // before this line.
        root.SetActive(true);
        return game;
    }

    /// <summary>
    /// rect gives the object a RectTransform from creation, which the RectTransform casts in Load
    /// depend on.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool rect = false)
    {
        GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Icon(string name, out Text text)
    {
        GameObject icon = Make(name + "Icon", Canvas);
        text = Label(name + "Text", icon.transform);
        return icon;
    }

    /// <summary>
    /// The sprite is a new one named after the id, and locked stays false.
    /// </summary>
    static ShakeSkin Skin(string id, string name, bool isACan, ShakeStats stats)
    {
        return new ShakeSkin { id = id, name = name, image = new Sprite { name = id }, isACan = isACan, stats = stats };
    }

    // What Unity's serializer and a designer leave in a scene: blank objects, clips and sprites for the references
    // still empty, new instances of serializable classes and lists, three blank clips for each clip array.
    static void Fill(MonoBehaviour b)
    {
        // With these flags GetFields also returns inherited public fields, but not the private
        // fields of base classes.
        foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // && binds before ||, so the test is (private and unmarked) or already set. GetValue
            // returns object, so != null compares references, and every reference Load wired is
            // kept.
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(b) != null)
                continue;
            // m_rewardPopup becomes rewardPopup, which is how objects made by Fill get the names
            // that s_hidden lists.
            string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
            Type type = f.FieldType;
            // GameObjects, Transforms and Texts are made under Canvas. Clips get length 1, so a
            // clip that doesn't loop reports isPlaying false one second after Play. Fields of a
            // class marked Serializable, such as ShakeStats, get a new instance, while arrays
            // other than clip arrays and strings are left null.
            if (type == typeof(GameObject))
                f.SetValue(b, Make(name, Canvas));
            else if (type == typeof(AudioClip))
                f.SetValue(b, new AudioClip { name = name, length = 1 });
            else if (type == typeof(AudioClip[]))
                f.SetValue(b, new[] { new AudioClip { name = name + "1", length = 1 }, new AudioClip { name = name + "2", length = 1 }, new AudioClip { name = name + "3", length = 1 } });
            else if (type == typeof(Sprite))
                f.SetValue(b, new Sprite { name = name });
            else if (type == typeof(Transform))
                f.SetValue(b, Make(name, Canvas).transform);
            else if (type == typeof(Text))
                f.SetValue(b, Label(name, Canvas));
            else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !type.IsArray && type != typeof(string))
                f.SetValue(b, Activator.CreateInstance(type));
        }
    }
}
