using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;



public class GameScene : MonoBehaviour
{
	public static GameScene instance;

    [Header("Game Mechanics")]
    public int m_currentScore;
    public Shakeable shaker;
    public GameMode[] m_modes;

    private float m_currentDownTime;
    public float DEFAULT_DOWN_TIME = 30;
    public bool m_timeBonusMode;
    public bool m_timeResetMode;
    public float m_amtTimeBonus = 0.5f;
    public int m_numCansBeforeBonus = 1;
    public bool m_timeKnown = true;
    public float m_timeModifier = 1;
    public float m_coinsModifier = 1;
    string m_stringSuffix = string.Empty;
    private bool m_animateIn = true;
    public int m_coinsPerCan = 1;
    public int m_coinMultiplier = 1;
    public float m_countdownTime = 2f;

    public int m_coinsNeeded = 1000;

    float m_timeSinceModeStart;
    float m_timeSinceLastShake;

    public TextAsset m_levelTextFile;
    public List<Level> m_levels;
    public int m_currLevel;
    public int m_currQuota;
   
    #region MainShop
    //SHOP SCENE
    [Space(10)]
    [Header("Shop")]
    public int m_coins;
	public int m_numPurchased;
	public bool shopShown;

	public List<ShakeSkin> m_shakeSkins;

	public List<ShopObject> m_shopObjects;
	public List<ShopItem> m_listShopItems;
	public List<int> m_listPrices;

	[Space(10)]
	[Header("Shop UI")]
	public GameObject m_shopUI;
	public GameObject m_shopButton;

	public GameObject m_vendingMachineUI;

	public GameObject m_itemAvailableText;

	public Transform m_shopItemUITemplate;
	public Transform m_shopListUI;

	private bool isUnlockingItem;
	private bool itemIsAvailable;
	#endregion
	#region Audio
	[Space(10)]
    [Header("Audio")]

	public AudioClip m_audioDie;
    
    public AudioClip[] m_audioYay;
    public AudioClip[] m_audioCongrats;
    public AudioClip[] m_audioMiss;
    public AudioClip[] m_audioPop;
    public AudioClip m_audioButton;
    public AudioClip m_audioScore;
	public AudioClip m_audioCoin;
    public AudioClip m_audioTimer;
    public AudioClip m_audioCountdown;
    public AudioClip m_audioCountdownOver;
    public AudioClip m_audioGameOver;
    public AudioClip m_audioOpenCan;
	#endregion

	private int m_isWatchVideo;
	private Vector3 m_startPosition;
	private Vector2 m_positionTouch;
	private int m_currentHighscore;
	private int m_currentLevel;
	private int m_currentAds;
	private int m_currentHits;
	private int m_currentMode;
	private int m_currentBird;
	private int m_currentPurchaseCount;
    private int m_currentAttempts;
	
	private int rewardedSource;

	private float m_currentIncentifiedAdsTime;
	private float m_currentDirectionTime;
	private float m_currentAdsTime;
    private bool m_isSuccess;
    private bool m_countdown;

    #region UI
    [Space(10)]
    [Header("UI")]
    [Header("Main UI")]
    public GameObject m_blackScreen;
    public GameObject m_readyButton;
    public GameObject m_replayButton;
    public GameObject m_nextLevelButton;
    public GameObject m_resetButton;

    public GameObject m_modeButtonsObject;
    public Text m_leftModeText;
    public Text m_rightModeText;

    public GameObject m_keepShaking;
    public GameObject m_enduranceModeButtons;

    public Transform m_coinBar;
    public Text m_coinsText;
    public Text m_coinsPerCanText;

    public GameObject m_upgradeButton;
    public Text m_upgradePrice;

    [Header("In-Game UI")]
    public Transform m_TimerObject;
	public Transform m_Timebar;
	public Text m_Timetext;
    public GameObject m_comboBar;
    public GameObject m_shakeBar;
    public GameObject m_timesUp;
    public GameObject m_levelWon;

    [Header("Can Stats UI")]
    public GameObject m_shakeValueIcon;
    public Text m_shakeValueText;
    public GameObject m_shakeVolumeIcon;
    public Text m_shakeVolumeText;
    public GameObject m_shakeDrainIcon;
    public Text m_shakeDrainText;
    public GameObject m_timeModIcon;
    public Text m_timeModText;
    public GameObject m_coinModIcon;
    public Text m_coinModText;

    [Header("Labels UI")]
    public GameObject m_highScoreLabel;
    public GameObject m_neededLabel;
    public GameObject m_finalScorelabel;
    public GameObject m_newHighScoreLabel;
    public GameObject m_levelLabel;
    public GameObject m_cansLabel;

    [Header("Updating Texts UI")]
    public Text m_textScore;
    public Text m_levelText;
    public Text m_gameModeText;

    [Header("Countdown UI")]
    public bool m_startTimer;
    public Text m_countdownTimer;
    public bool m_countingDown;
    public Color m_stopColor;
    public Color m_readyColor;
    public Color m_goColor;

    [Header("Misc UI")]
    public GameObject m_tutorialScreen;
    public GameObject m_objectWatchVideo;
	public GameObject m_objectNoInternet;
    #endregion
    #region ParticleEffects
    [Space(10)]
    [Header("Particle Effects")]
    public GameObject m_scoreParticles;
    public GameObject m_objectParticleBlood;
	public GameObject m_objectParticlePerfect;
	public GameObject m_objectParticleGood;
	public GameObject m_objectParticleUnlock;
    public ParticleSystem m_topFire;
    public ParticleSystem m_bottomFire;
    #endregion
    #region Misc
    [Space(10)]
    [Header("Misc")]
	public GAME_STATE m_eState;
	public EGAME_STATE m_eeState;
	public KGAME_STATE m_ekState;
    public GameObject m_objectFloorObject;
	private bool vibrating = false;

	public GameObject m_objectCamera;
    #endregion
    private bool isChangeModeFromButton = false;

	public string ScreenshotName = "archereagle_screenshot.png";
	private string m_screenshotText;
	private string m_screenshotPath;

    public GameObject m_objectShop;
	private int m_currentCoinLevel;

	/////////////////////////
	void Awake(){
		instance = this;
#if UNITY_IPHONE
		Application.targetFrameRate = 30;
#else
        Application.targetFrameRate = 30;
#endif

		Screen.sleepTimeout = SleepTimeout.NeverSleep;



		if(!PlayerPrefs.HasKey("Hit"))
			PlayerPrefs.SetInt("Hit", 0);

		if(!PlayerPrefs.HasKey("Mode"))
			PlayerPrefs.SetInt("Mode", 0);

		if(!PlayerPrefs.HasKey("Removeads"))
			PlayerPrefs.SetInt("Removeads", 0);

		if(!PlayerPrefs.HasKey("currentBird"))
			PlayerPrefs.SetInt("currentBird", 0);

		if(!PlayerPrefs.HasKey("currentPurchaseCount"))
			PlayerPrefs.SetInt("currentPurchaseCount", 0);
			
		if(!PlayerPrefs.HasKey("attempts"))
			PlayerPrefs.SetInt("attempts", 0);

        if (!PlayerPrefs.HasKey("achievement_onetries"))
            PlayerPrefs.SetInt("achievement_onetries", 0);

        if (!PlayerPrefs.HasKey("Current Level"))
            PlayerPrefs.SetInt("Current Level", 0);

        for(int i = 0; i < 32; i++)
		{
			if(i == 0)
			{
				if(!PlayerPrefs.HasKey("birdbought" + i)) 
					PlayerPrefs.SetInt("birdbought" + i, 1);
			}
			else
			{
                if (!PlayerPrefs.HasKey("birdbought" + i))
					PlayerPrefs.SetInt("birdbought" + i, 0);
			}
		}

		PlayerPrefs.Save();

		ZSingleton<ZAudioMgr>.Instance.enabled = true;
		ZSingleton<ZAdsMgr>.Instance.enabled = true;
		ZSingleton<ZIAPMgr>.Instance.enabled = true;
		ZSingleton<ZPlatformCenterMgr>.Instance.enabled = true;
		ZSingleton<ZNotificationMgr>.Instance.enabled = true;

		Time.timeScale = 1f;

        m_currLevel = PlayerPrefs.GetInt("Current Level", 0);

        PrepareLevels();
        LoadGame();
	}

    public void PrepareLevels()
    {
        string input = m_levelTextFile.text;

        string[] levelStrings = Regex.Split(input, "\n");
        foreach (string s in levelStrings)
        {
            if (s.Trim().Length == 0)
                continue;

            string[] level = Regex.Split(s, ",");
            Level newLevel = new Level();

            if(level[0] == "Recurring")
            {
                newLevel.timeRecurring = true;
            }

            newLevel.time = int.Parse(level[1]);
            newLevel.quota = int.Parse(level[2]);
            newLevel.volume = int.Parse(level[3]);
            newLevel.reward = int.Parse(level[4]);

            m_levels.Add(newLevel);
        }
    }

	public int GetMode()
	{
		return m_currentMode;
	}

    public void OnFinishIntro()
    {
        ShowFirstTimeTutorial();

        if (PlayerPrefs.GetInt("Removeads") <= 0)
        {
            ZSingleton<ZAdsMgr>.Instance.ShowBanner(BANNER_TYPE.BOTTOM_BANNER);
        }

        ZSingleton<ZPlatformCenterMgr>.Instance.Login();
    }

    public void ShowFirstTimeTutorial()
    {
        if (PlayerPrefs.GetInt("First Time Run", 1) == 1)
        {
            ShowTutorial();
            PlayerPrefs.SetInt("First Time Run", 0);
        }
    }

    public void ShowTutorial()
    {
        m_blackScreen.SetActive(true);
        m_tutorialScreen.SetActive(true);
    }

    public void HideTutorial()
    {
        m_blackScreen.SetActive(false);
        m_tutorialScreen.SetActive(false);
    }

	void Start()
	{
		m_currentMode = -1;
        int savedMode = PlayerPrefs.GetInt("Saved Mode", 1);

        if (savedMode < m_modes.Length)
        { 
		  SetGameMode(savedMode);
        }
        else
            SetGameMode(1);

        if (!PlayerPrefs.HasKey("Current Level"))
            PlayerPrefs.SetInt("Current Level", 0);

		m_currentPurchaseCount = PlayerPrefs.GetInt("currentPurchaseCount");
		m_currentHits = PlayerPrefs.GetInt("Hit");

        UpdateCoinBar(m_currentHits);

		m_currentBird = PlayerPrefs.GetInt("currentBird");
        m_currentAttempts = PlayerPrefs.GetInt("attempts");

		m_currentIncentifiedAdsTime = 60;
		m_currentDirectionTime = 0.1f;

		m_currentCoinLevel = 0;
		
		m_objectWatchVideo.SetActive(false);

		LoadData();
		SetupLevel();

		m_currentAds = 2;
		m_isWatchVideo = 0;

		ZSingleton<ZAdsMgr>.Instance.RequestInterstitial();

		m_currentAdsTime = 120;

		m_eState = GAME_STATE.START;
        m_ekState = KGAME_STATE.START;
        m_eeState = EGAME_STATE.INGAME;
        SetupShop();

        ChangeSkin(PlayerPrefs.GetString("Equipped Skin", "DEFAULT_CAN"));

        AnimateShopButton();
    }

    public void UpdateStats(ShakeStats newStats)
    {
        if(newStats.shakeModifier != 1)
        {
            m_shakeValueIcon.SetActive(true);
            m_shakeValueText.text = "x" + newStats.shakeModifier;

            if (newStats.shakeModifier < 1)
                m_shakeValueText.color = Color.red;
            else
                m_shakeValueText.color = Color.green;
        }
        else
            m_shakeValueIcon.SetActive(false);

        if (newStats.volumeModifier != 1)
        {
            m_shakeVolumeIcon.SetActive(true);
            m_shakeVolumeText.text = "x" + newStats.volumeModifier;

            if (newStats.volumeModifier > 1)
                m_shakeVolumeText.color = Color.red;
            else
                m_shakeVolumeText.color = Color.green;
        }
        else
            m_shakeVolumeIcon.SetActive(false);

        if (newStats.drainModifier != 1)
        {
            m_shakeDrainIcon.SetActive(true);
            m_shakeDrainText.text = "x" + newStats.drainModifier;

            if (newStats.drainModifier > 1)
                m_shakeDrainText.color = Color.red;
            else
                m_shakeDrainText.color = Color.green;
        }
        else
            m_shakeDrainIcon.SetActive(false);

        if (newStats.timeModifier != 1)
        {
            m_timeModIcon.SetActive(true);
            m_timeModText.text = "x" + newStats.timeModifier;

            if (newStats.timeModifier < 1)
                m_timeModText.color = Color.red;
            else
                m_timeModText.color = Color.green;
        }
        else
            m_timeModIcon.SetActive(false);

        if (newStats.coinsModifier != 1)
        {
            m_coinModIcon.SetActive(true);
            m_coinModText.text = "x" + newStats.coinsModifier;

            if (newStats.coinsModifier < 1)
                m_coinModText.color = Color.red;
            else
                m_coinModText.color = Color.green;
        }
        else
            m_coinModIcon.SetActive(false);
    }

    public void LoadGame()
    {
        m_coins = PlayerPrefs.GetInt("Coins", 0);
        m_numPurchased = PlayerPrefs.GetInt("Items Purchased", 0);

        if (m_numPurchased < m_shakeSkins.Count)
            shopShown = false;
        else
            shopShown = true;

        if (m_numPurchased < m_listPrices.Count)
            m_coinsNeeded = m_listPrices[m_numPurchased];
        else
            m_coinsNeeded = m_listPrices[m_listPrices.Count - 1];

        m_coinMultiplier = PlayerPrefs.GetInt("Coin Multiplier", 1);
        m_upgradePrice.text = m_coinsNeeded.ToString();
    }

    public void SetupShop()
	{
        if(!PlayerPrefs.HasKey(m_shakeSkins[0].id + " Locked"))
        {
            PlayerPrefs.SetInt(m_shakeSkins[0].id + " Locked", 0);
        }

		int index = 0;
		foreach(ShakeSkin s in m_shakeSkins)
		{
			s.locked = PlayerPrefs.GetInt(s.id + " Locked", 1) == 1? true : false;

            if (s.id == "DEFAULT_CAN")
                s.locked = false;

			Transform ui = Instantiate(m_shopItemUITemplate, m_shopListUI);
			ui.localScale = Vector3.one;
			ui.GetComponent<ShopObject>().MakeEntry(s.id, index, s.image, s.locked, s.name);

			m_shopObjects.Add(ui.GetComponent<ShopObject>());

			index++;
		}
	}

	public void UpgradeMode()
	{
		bool canPurchase = AttemptPurchaseItem();

		if(canPurchase)
		{
			m_coins -= m_coinsNeeded;
            PlayerPrefs.SetInt("Coins", m_coins);
            m_numPurchased++;
            PlayerPrefs.SetInt("Items Purchased", m_numPurchased);
			m_coinMultiplier++;
			PlayerPrefs.SetInt("Coin Multiplier", m_coinMultiplier);

            if(m_numPurchased < m_listPrices.Count)
			    m_coinsNeeded = m_listPrices[m_numPurchased];
            else
		        m_coinsNeeded = m_listPrices[m_listPrices.Count - 1];

            m_upgradePrice.text = m_coinsNeeded.ToString();

			foreach(ShopObject obj in m_shopObjects)
				obj.UpdatePrice();

			SetGameMode(m_currentMode);


		}
	}

	public bool AttemptPurchaseItem()
	{
		if(m_coins >= m_coinsNeeded)
			return true;

		return false;
	}

	public void PlayUnlockAnim()
	{
		m_vendingMachineUI.GetComponent<Animator>().Play("Purchase Can");
	}

	public bool UnlockItem(string id)
	{
        bool canPurchase = AttemptPurchaseItem();

        if (canPurchase)
        {
            int index = 0;
     
			foreach (ShakeSkin s in m_shakeSkins)
            {
                if (s.id == id)
                {
                    m_coins -= m_coinsNeeded;
                    PlayerPrefs.SetInt("Coins", m_coins);
                    m_numPurchased++;
                    PlayerPrefs.SetInt("Items Purchased", m_numPurchased);

                    PlayerPrefs.SetInt(s.id + " Locked", 0);

                    if(m_numPurchased < m_listPrices.Count)
					    m_coinsNeeded = m_listPrices[m_numPurchased];
                    else
		                m_coinsNeeded = m_listPrices[m_listPrices.Count - 1];
					AnimateShopButton();
					
					m_vendingMachineUI.GetComponent<Unlocker>().id = s.id;
					m_vendingMachineUI.GetComponent<Unlocker>().index = index;
					
					m_vendingMachineUI.GetComponent<Animator>().Play("Purchase Can");
					isUnlockingItem = true;

					shopShown = false;
					ChangeSkin(s.id, false);

                    return true;
                }

				index++;
            }
		}

        return false;
	}

    public void UnlockAll()
    {
        foreach(ShakeSkin s in m_shakeSkins)
        {
            m_numPurchased++;

            PlayerPrefs.SetInt(s.id + " Locked", 0);

            if (m_numPurchased < m_listPrices.Count)
                m_coinsNeeded = m_listPrices[m_numPurchased];
            else
                m_coinsNeeded = m_listPrices[m_listPrices.Count - 1];
        }

        PlayerPrefs.SetInt("Items Purchased", m_numPurchased);
    }

	public void FinishUnlockItem(int index, bool animationFinished)
	{
		isUnlockingItem = false;
		m_shopObjects[index].UpdateUnlocked();

		foreach(ShopObject obj in m_shopObjects)
			obj.UpdatePrice();

		m_upgradePrice.text = m_coinsNeeded.ToString();

		if(animationFinished)
		{
			m_objectParticleUnlock.transform.position = m_shopObjects[index].transform.position;
			m_objectParticleUnlock.GetComponent<ParticleSystem>().Play();
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioScore);
		}
	}

    public void ChangeSkin(string id, bool closeShop = true)
	{
		foreach (ShakeSkin s in m_shakeSkins)
        {
            if (s.id == id)
            {
                bool newSkin = PlayerPrefs.GetString("Equipped Skin", "DEFAULT_CAN") != s.id;
                shaker.GetComponent<Image>().sprite = s.image;
                PlayerPrefs.SetString("Equipped Skin", s.id);
                m_scoreParticles.SetActive(s.isACan);
                shaker.statsFromSkin = s.stats;

                m_coinsModifier = s.stats.coinsModifier;
                m_timeModifier = s.stats.timeModifier;

                if (newSkin)
                {
                    PlayerPrefs.SetFloat("All Night Long Worth", 0);

                    shaker.currShake = 0;
                }

                UpdateStats(s.stats);

                if(closeShop)
                    CloseShop();

                return;
            }
        }
	}

	public void StartGame()
    {
        if (m_modes[m_currentMode].name != "All Night Long")
        {
            m_countdownTime = 3f;
            m_countingDown = true;
            m_countdownTimer.gameObject.SetActive(true);

            m_blackScreen.SetActive(true);
            m_readyButton.SetActive(false);
            HideModeButtons();

            m_highScoreLabel.SetActive(false);
            m_upgradeButton.SetActive(false);

            Camera.main.backgroundColor = m_readyColor;

            if (shaker)
            {
                if (shaker.useCombo)
                    m_comboBar.SetActive(true);

                if (shaker.consistentShakingEnabled)
                    m_shakeBar.SetActive(true);
            }

            if(m_modes[m_currentMode].name == "Level")
                m_textScore.text = "" + (m_currQuota - m_currentScore);
            else
                m_textScore.text = "" + m_currentScore;
        }
    }

    public void UpdateCoinsUI()
    {
        m_coinBar.localScale = new Vector3(Mathf.Max(0, Mathf.Min(m_coins * 1.0f / m_coinsNeeded * 1.0f, 1)), 1, 1);
        m_coinsText.text = m_coins + "/" + m_coinsNeeded;
    }

    private void IncreaseAttempts()
    {
        m_currentAttempts++;
        PlayerPrefs.SetInt("attempts", m_currentAttempts);

        if (m_currentAttempts > 10 && m_currentAttempts % 50 == 0)
            AddCoins(1);

        if (m_currentAttempts >= 100)
            ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("YOUR_ACHIEVEMENT_ID_LOSER");

        if (m_currentMode == 0 || m_currentMode == 3 || m_currentMode == 4 || m_currentMode == 7)
        {
            int prevValue = PlayerPrefs.GetInt("Attempts" + m_currentMode);

            PlayerPrefs.SetInt("Attempts" + m_currentMode, prevValue + 1);
        }
    }

	void Update()
	{
		if(ZGameMgr.instance.isPause)
			return;

        if (Input.GetKeyDown(KeyCode.A))
            AddCoins(10000);

        UpdateCoinsUI();

        m_currentAdsTime -= Time.deltaTime;
		m_currentIncentifiedAdsTime -= Time.deltaTime;

        if (m_countingDown)
        {
            UpdateCountdown();
        }

        if (m_startTimer && m_modes[m_currentMode].name != "All Night Long")
            UpdateTimer();

		if(vibrating)
			Handheld.Vibrate();
    }

    private void UpdateCountdown()
    {
        m_countdownTime -= Time.deltaTime;

        if (m_countdownTime <= -0.75f)
        {
            m_countingDown = false;
            m_countdownTimer.gameObject.SetActive(false);
            Camera.main.backgroundColor = m_modes[m_currentMode].bgColor;
            m_resetButton.SetActive(true);
        }
        else if (m_countdownTime <= 0)
        {
            m_countdownTimer.text = "SHAKE!!";
            m_countdownTimer.color = m_goColor;
            m_blackScreen.SetActive(false);
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCountdownOver);
            m_startTimer = true;
            shaker.SetContainerLock(false);
            Camera.main.backgroundColor = m_goColor;
            m_timeSinceModeStart = Time.time;
            m_timeSinceLastShake = Time.time;
        }
        else if (m_countdownTime <= 1)
        {
            if (m_countdownTimer.text != "SET...")
            {
                m_countdownTimer.text = "SET...";
                m_countdownTimer.color = m_readyColor;
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCountdown);
            }
        }
        else if (m_countdownTime <= 2)
        {
            if (m_countdownTimer.text != "READY?")
            {
                m_countdownTimer.text = "READY?";
                m_countdownTimer.color = m_stopColor;
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCountdown);
            }
        }
        else if (m_countdownTime <= 3)
        {
            if(m_countdownTimer.text != "Okay!")
            {
                m_countdownTimer.text = "Okay!";
                m_countdownTimer.color = Color.white;
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCountdown);
            }
        }
    }

    private void UpdateTimer()
    {
        if (m_eeState == EGAME_STATE.INGAME)
        {
            float timeFactoredIn = Time.time - m_timeSinceLastShake;

            if(!m_timeKnown)
            {
               
                m_currentDownTime -= Time.deltaTime * Mathf.Pow(timeFactoredIn, 1.5f);
            }
            else
            {
                m_currentDownTime -= Time.deltaTime;
            }

            if (m_Timebar)
                m_Timebar.transform.localScale = new Vector3(m_currentDownTime / (DEFAULT_DOWN_TIME * m_timeModifier), transform.localScale.y, transform.localScale.z);

            if (m_timeKnown)
            {
                if (m_Timetext)
                    m_Timetext.text = "" + Mathf.Ceil(m_currentDownTime);
            }
            else
            {
                if (m_Timetext)
                    m_Timetext.text = "?";
            }

            if (m_currentDownTime <= 10)
            {
                if (!ZSingleton<ZAudioMgr>.Instance.IsAudioPlaying(m_audioTimer))
                    ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioTimer, true);
            }

            if (m_currentDownTime <= 0)
            {
                TimesUp();
            }
        }
    }

	public void TimesUp()
	{
        m_countdown = false;

		ZCameraMgr.instance.DoShake();
		
        Camera.main.backgroundColor = m_stopColor;
		
        ZSingleton<ZAudioMgr>.Instance.StopSFX(m_audioTimer);
        m_startTimer = false;

        m_comboBar.SetActive(false);
        m_shakeBar.SetActive(false);

        ShowTimesUp();
	}

    public void ShowTimesUp()
    {
        m_timesUp.SetActive(true);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioGameOver);
        shaker.SetContainerLock(true);
        m_resetButton.SetActive(false);
        ShowModeButtons();
        LeanTween.delayedCall(3, HideTimesUp);
        vibrating = true;
    }

    public void HideTimesUp()
    {
        m_timesUp.SetActive(false);

		Die();
		vibrating = false;
    }

    public void LevelWon()
    {
        m_countdown = false;

        ZCameraMgr.instance.DoShake();
        ZSingleton<ZAudioMgr>.Instance.StopSFX(m_audioTimer);
        m_startTimer = false;

        m_comboBar.SetActive(false);
        m_shakeBar.SetActive(false);

        ShowLevelWon();
    }

    public void ShowLevelWon()
    {
        m_levelWon.SetActive(true);

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioGameOver);
        shaker.SetContainerLock(true);

        m_resetButton.SetActive(false);
        ShowModeButtons();

        LeanTween.delayedCall(3, HideLevelWon);

        vibrating = true;
    }

    public void HideLevelWon()
    {
        m_levelWon.SetActive(false);

        Win();
        vibrating = false;
    }

    void showTimerColorRed()
    {
        if (m_currentDownTime <= 0)
            return;

        LeanTween.delayedCall(0.5f, showTimerColorWhite);
    }

	void showTimerColorWhite()
    {
        if (m_currentDownTime <= 0)
            return;

        LeanTween.delayedCall(0.5f, showTimerColorRed);
    }

    void LoadData()
    {
    }

	public void Win()
	{
		if(m_ekState == KGAME_STATE.RESULT)
			return;

        if (shaker)
        {
            shaker.ResetContainer();
            shaker.SetContainerLock(true);
            shaker.PlayLoseAnimation();
        }

		m_objectWatchVideo.SetActive(false);

        m_currLevel++;
        PlayerPrefs.SetInt("Current Level", m_currLevel);

		m_currentCoinLevel = 0;

		ZCameraMgr.instance.DoShake();

        m_ekState = KGAME_STATE.RESULT;
        m_eeState = EGAME_STATE.RESULT;

		if(m_currentAdsTime <= 0 && ZSingleton<ZAdsMgr>.Instance.IsInterstitialAvailable())
		{
			ZSingleton<ZAdsMgr>.Instance.ShowInsterstitial();
			m_currentAds = 0;
			m_currentAdsTime = 90;
		}

		m_currentAds++;

		m_objectParticlePerfect.GetComponent<ParticleSystem>().Play();
		PlayRandomCongratsSFX();

        m_nextLevelButton.SetActive(true);
		ShowGameReward();
	}

	public void Die()
    {
        if (m_ekState == KGAME_STATE.RESULT)
            return;

        if (shaker)
        {
            shaker.ResetContainer();
            shaker.SetContainerLock(true);
            shaker.PlayLoseAnimation();
        }

		m_objectWatchVideo.SetActive(false);

        m_currentCoinLevel = 0;

		ZCameraMgr.instance.DoShake();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioDie);

        m_ekState = KGAME_STATE.RESULT;
        m_eeState = EGAME_STATE.RESULT;

        if (m_currentAdsTime <= 0 && ZSingleton<ZAdsMgr>.Instance.IsInterstitialAvailable())
        {
            ZSingleton<ZAdsMgr>.Instance.ShowInsterstitial();
            m_currentAds = 0;
            m_currentAdsTime = 90;
        }

        m_currentAds++;

        if (PlayerPrefs.GetInt("HighScore" + m_modes[m_currentMode].name, 0) < m_currentScore)
        {
            m_finalScorelabel.SetActive(true);
            m_newHighScoreLabel.SetActive(true);
            SaveNewHighScore();

            m_objectParticlePerfect.GetComponent<ParticleSystem>().Play();
            PlayRandomCongratsSFX();
        }
        else
        {
            m_finalScorelabel.SetActive(true);
            m_objectParticleGood.GetComponent<ParticleSystem>().Play();
            PlayRandomTimesUpSFX();
        }

        m_replayButton.SetActive(true);

        ShowGameReward();
    }

	private void ShowContinueRoutine()
	{
		ShowRewardedAdPopup("Continue?", "Watch an ad to continue!");
		m_currentIncentifiedAdsTime = 120;
	}

	private void ShowShopAvailable()
	{
		LeanTween.delayedCall(1.505f, SetupLevel);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	private void ShowReward()
	{
		LeanTween.delayedCall(2f, SetupLevel);

		ZRewardsMgr.instance.ShowReward();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	public void SaveNewHighScore()
	{
        PlayerPrefs.SetInt("HighScore" + m_modes[m_currentMode].name, m_currentScore);

        ZSingleton<ZPlatformCenterMgr>.Instance.PostScore(m_currentScore, m_modes[m_currentMode].leaderboardAndroid);
	}

	public void Score(int score) 
	{
		if(m_ekState == KGAME_STATE.RESULT)
			return;

        m_currentScore += score;

        if (m_modes[m_currentMode].name == "All Night Long")
            SaveNewHighScore();

        if(m_modes[m_currentMode].name == "Level")
            m_textScore.text = "" + (m_currQuota - m_currentScore);
        else
            m_textScore.text = "" + m_currentScore;

		PlayerPrefs.SetInt("Attempts" + m_currentMode, 0);

		AddCoins(1);

		m_objectWatchVideo.SetActive(false);

		LeanTween.cancel(m_textScore.gameObject);
        LeanTween.delayedCall(0.1f, SpawnLevel);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioScore);

		
        if (m_currentAttempts == 1)
        {
            PlayerPrefs.SetInt("achievement_onetries", PlayerPrefs.GetInt("achievement_onetries") + 1);
        }
        else
            PlayerPrefs.SetInt("achievement_onetries", 0);


        if (PlayerPrefs.GetInt("achievement_onetries") == 5)
        {
            ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("YOUR_ACHIEVEMENT_ID_BEGINNER_VIRTUOSO");
        }
	}

	private void Success()
	{
		if(m_eState == GAME_STATE.RESULTS)
			return;

		ZSingleton<ZAnalytics>.Instance.SendEarnCoinsEvent("mode" + m_currentMode, m_currentLevel);
		ZSingleton<ZAnalytics>.Instance.SendLevelComplete("mode" + m_currentMode, m_currentLevel, m_currentAttempts);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioDie);

		StopCoroutine("whileTest");

		LeanTween.delayedCall(3.5f, SuccessRoutine);

		m_eState = GAME_STATE.RESULTS;
		m_currentAttempts++;
		PlayerPrefs.SetInt("attempts", m_currentAttempts);
		PlayerPrefs.SetInt("Hit", m_currentHits);
		
		ZSingleton<ZAnalytics>.Instance.SendCurrentCoins(m_currentHits);

		if(m_currentMode == 3)
		{
			m_isSuccess = true;
		}
		m_currentAds++;
	}

	public void ShowAdPopup(string title, string message)
	{
        if (ZSingleton<ZAdsMgr>.Instance.removeAds > 0)
            return;

		if(!UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")) 
			return;

		MobileNativeDialog dialog = new MobileNativeDialog(title, message);
		dialog.OnComplete += OnShowAdPopUpClose;
	}
	
	private void OnShowAdPopUpClose(MNDialogResult result) 
	{
		switch(result) 
		{
		case MNDialogResult.YES:
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideo");
			break;
		default :
			break;
		}
	}

	public void ShowRewardedVideo()
	{
		UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions {resultCallback = AdCallbackhanler};
		UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);

        m_objectWatchVideo.SetActive(false);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX (m_audioButton);
	}

	public void ShowRewardedAdPopup(string title, string message)
	{
		MobileNativeDialog dialog = new MobileNativeDialog(title, message);
		dialog.OnComplete += OnShowRewardedAdPopUpClose;
	}

	void OnShowRewardedAdPopUpClose(MNDialogResult result) 
	{
		switch(result) 
		{
		case MNDialogResult.YES:
            UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions {resultCallback = AdCallbackhanler};
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
			break;
		default :
			LeanTween.delayedCall(1, SetupLevel);
			break;
		}
	}

	void AdCallbackhanler(UnityEngine.Advertisements.ShowResult result)
	{
		switch (result) 
		{
		case UnityEngine.Advertisements.ShowResult.Finished:
			ContinueLevel();
			break;
		case UnityEngine.Advertisements.ShowResult.Failed:
			LeanTween.delayedCall(1, SetupLevel);
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			LeanTween.delayedCall(1, SetupLevel);
			break;
		}   
	}

	private void SuccessRoutine()
	{
		m_textScore.text = "" + m_currentLevel;
		LeanTween.delayedCall(1f, SuccessRoutine2);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	private void SuccessRoutine2()
	{
		m_textScore.text = "" + (m_currentLevel + 1);
		LeanTween.delayedCall(1.5f, SuccessRoutine3);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

		if(m_currentLevel > 1 && ZRewardsMgr.instance.WillShowRewardSuccess())
		{
			ZRewardsMgr.instance.ShowRewardSuccess();
		}
	}

	private void SuccessRoutine3()
	{
		m_currentLevel++;
		ResetScore();

		PlayerPrefs.SetInt(ZGameMgr.instance.m_listLeaderboard[m_currentMode].saveName, m_currentLevel);

		SetupLevel();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	private void ScoreRoutine()
	{

	}

	public int GetLevel()
	{
		if(m_currentMode == 2)
			return m_currentScore;
		
		return m_currentLevel;
	}

	IEnumerator whileTest()
	{
		while(true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(1.8f, 2.2f));
			Debug.Log("while test working");
		}
	}

    public void ShowModeButtons()
    {
        m_modeButtonsObject.SetActive(true);
    }

    public void HideModeButtons()
    {
        m_modeButtonsObject.SetActive(false);
    }

    public void AddCoinsPerCan(int numCoins)
    {
        m_coins += numCoins;
        PlayerPrefs.SetInt("Coins", m_coins);

        AnimateShopButton();
    }

	public void AnimateShopButton()
	{
		if(m_coins >= m_coinsNeeded)
		{
			if(!itemIsAvailable)
			{
				m_shopButton.GetComponent<Animator>().Play("Item Available");
				m_coinBar.GetComponent<Animator>().Play("Money Bar Glow");
				m_coinsText.GetComponent<Animator>().Play("Coin Amount Glow");

				itemIsAvailable = true;
			}
		}
		else if(itemIsAvailable)
		{
			m_shopButton.GetComponent<Animator>().Play("Shop Button Normal");
			m_coinBar.GetComponent<Animator>().Play("Money Bar Idle");
			m_coinsText.GetComponent<Animator>().Play("Coin Amount Idle");

			itemIsAvailable = false;
		}
	}

    public void OnFinishShake(int points = 1)
    {
        shaker.SetContainerLock(false);
        m_timeSinceLastShake = Time.time;

        if (m_eeState == EGAME_STATE.RESULT)
            return;

        if (m_eeState != EGAME_STATE.INGAME)
            SlideOutBar();

        Score(points);

        switch (m_modes[m_currentMode].name)
        {
            default:
                if (shaker)
                    shaker.ResetContainer();

                HideModeButtons();
                AddCoinsPerCan(m_coinsPerCan);
                break;
            case "All Night Long":
                AddCoinsPerCan(m_coinsPerCan);

                if (shaker)
                {
                    shaker.ResetContainer();
                    shaker.SetMode(shaker.maxShake + 100, 2);
                    m_coinsPerCan = Mathf.RoundToInt(shaker.maxShake / 100.0f / shaker.statsFromSkin.shakeModifier * 2);
                    m_coinsPerCan = Mathf.RoundToInt(m_coinsPerCan * m_coinMultiplier * m_coinsModifier);

                    shaker.UpdateContainerWorth();

                    if(m_coinsPerCanText)
                        m_coinsPerCanText.text = "+" + m_coinsPerCan;
                }
                break;
            case "Level":
                if (shaker)
                    shaker.ResetContainer();

                HideModeButtons();

                if(m_currentScore >= m_currQuota)
                {
                    LevelWon();
                    AddCoinsPerCan(m_coinsPerCan);
                }
                break;
        }

        ZCameraMgr.instance.DoShake();

        if (m_timeBonusMode && m_currentScore % m_numCansBeforeBonus == 0)
        {
            m_currentDownTime += m_amtTimeBonus;

            if (m_currentDownTime >= DEFAULT_DOWN_TIME * m_timeModifier)
                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;

            m_Timebar.GetComponent<Animator>().Play("Time Bar Flash");
        }

        if (m_timeResetMode)
        {
            m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;
            m_Timebar.GetComponent<Animator>().Play("Time Bar Flash");
        }

        m_objectParticleBlood.GetComponent<ParticleSystem>().Stop();
        m_objectParticleBlood.GetComponent<ParticleSystem>().Play();

        Handheld.Vibrate();

        m_eeState = EGAME_STATE.INGAME;
    }

	private void ShowButtons(bool p_showButtons)
	{

	}

	public void Play()
  	{

 	}

	public void ChangeMode()
	{
        isChangeModeFromButton = true;
        m_currentMode++;
        if (m_currentMode >= ZGameMgr.instance.m_listLeaderboard.Count)
        {
            m_currentMode = 0;
        }

        RefreshMode();
        ZSingleton<ZAnalytics>.Instance.SendModesButton();
        PlayerPrefs.SetInt("Mode", m_currentMode);

        ResetModeText();
        SetupLevel();
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

        isChangeModeFromButton = false;
	}

    void ResetModeText()
    {
    }

    public void RemoveAds()
    {
        ZSingleton<ZIAPMgr>.Instance.PurchaseRemoveAds();
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        ZSingleton<ZAnalytics>.Instance.SendNoAdsButton();
    }

	public void FollowUs()
    {
        Application.OpenURL(ZGameMgr.instance.FOLLOWUS_URL_ANDROID);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
    }

	public void ShareScreenshotWithText(string text)
	{
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		m_screenshotText = text;
		m_screenshotPath = Application.persistentDataPath + "/" + ScreenshotName;
		File.Delete(m_screenshotPath);
		Application.CaptureScreenshot(ScreenshotName);
        StartCoroutine("ScreenshotWriteCheck");
	}

    IEnumerator ScreenshotWriteCheck()
    {
        while (true)
        {
            if (File.Exists(m_screenshotPath))
            { //okay, it's there
                ShareScreenshotRoutine();
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(0.5f); //wait for a bit and check again
            }   
        }
    }

    void ShareScreenshotRoutine()
    {
		StartCoroutine(AndroidShare(m_screenshotText, m_screenshotPath, "", ZGameMgr.instance.GAME_HASHTAG));
        StopCoroutine("ScreenshotWriteCheck");
    }

	IEnumerator AndroidShare(string shareText, string imagePath, string url, string subject = "")
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
		currentActivity.Call("startActivity", jChooser);
		yield return null;
	}

    public void Share(string shareText, string imagePath, string url, string subject = "")
    {
    }

	public void SharePhoto()
	{
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

        if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            ZSingleton<ZFollowUsMgr>.Instance.Share();
            ZSingleton<ZAnalytics>.Instance.SendShareButton();
            return;
        }

        UniAndroidPermission.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE,
        () =>
        { // if success
          ZSingleton<ZFollowUsMgr>.Instance.Share();
          ZSingleton<ZAnalytics>.Instance.SendShareButton();
        },
        () =>
        { // if failed to open
            ZSingleton<ZFollowUsMgr>.Instance.Share();
            ZSingleton<ZAnalytics>.Instance.SendShareButton();
        });
	}

	public void OpenLeaderboard()
    {
        ZSingleton<ZPlatformCenterMgr>.Instance.ShowLeaderboardUI(m_modes[m_currentMode].leaderboardAndroid);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
    }

	public void LikeUs()
    {
        Application.OpenURL(ZGameMgr.instance.LIKEUS_URL_ANDROID);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
    }

	public void ShowIAP()
	{
        if (m_eeState == EGAME_STATE.INGAME)
            return;

        if (m_objectShop.transform.localPosition.y == 0 && ShopScene.instance.GetShopType() == SHOP_TYPE.IAP)
        {
            SlideInBar(3);
            LeanTween.cancel(m_objectShop);
            LeanTween.moveLocalY(m_objectShop.gameObject, -900.0f, 0.5f).setLoopCount(2).setEase(LeanTweenType.easeInOutCubic);
        }
        else
        {
            SlideOutBar();
            LeanTween.cancel(m_objectShop);
            LeanTween.moveLocalY(m_objectShop.gameObject, 13f, 0.5f).setLoopCount(2).setEase(LeanTweenType.easeInOutCubic);
        }

        ShopScene.instance.SetupScene(false, false);
        ShopScene.instance.ChangeMode(SHOP_TYPE.IAP);

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        ZSingleton<ZAnalytics>.Instance.SendShopButton();

        m_eState = GAME_STATE.START;
    }

	public void RateUs()
    {
        Application.OpenURL(ZGameMgr.instance.RATEUS_URL_ANDROID);
        ZSingleton<ZAnalytics>.Instance.SendRateUsButton();
    }

	public void BuyCoins(int p_item)
	{
        switch (p_item)
        {
            case 100:
                ZSingleton<ZIAPMgr>.Instance.PurchaseCoins(ZIAPItem.COIN_400);
                break;
            case 1000:
                ZSingleton<ZIAPMgr>.Instance.PurchaseCoins(ZIAPItem.COIN_1000);
                break;
            case 3000:
                ZSingleton<ZIAPMgr>.Instance.PurchaseCoins(ZIAPItem.COIN_3000);
                break;
            case 5000:
                ZSingleton<ZIAPMgr>.Instance.PurchaseCoins(ZIAPItem.COIN_5000);
                break;
        }
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

    public void Resume()
    {
        ZGameMgr.instance.Resume();
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
    }

	/////////////////////////////////////////////// EVENT ?.?.? //////////////////////////////////////////////////
	public void AddCoins(int numCoins, bool playSound = false) 
	{
		m_currentHits += numCoins;
		PlayerPrefs.SetInt("Hit", m_currentHits);
		UpdateCoinBar(m_currentHits);
		
		if(playSound)
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCoin);
	}

    public void UpdateCoinBar(float p_totalCoins)
    {
        float barSize = 0;

        if (p_totalCoins > GetCurrentShopPrice())
        {
            barSize = 100;
        }
        else
            barSize = remapValue(p_totalCoins, 0, GetCurrentShopPrice(), 0, 1);
    }

	private void AddCoinRoutine()
	{
        ZRewardsMgr.instance.ShowShopButton(true);
		LeanTween.delayedCall(1f, ShowShopAvailable);
	}

    public void RestoreAds()
    {
        ZSingleton<ZIAPMgr>.Instance.RestorePurchases();
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		ZSingleton<ZAnalytics>.Instance.SendRestoreIAPButton();
    }

	public void MoreGames()
    {
        Application.OpenURL(ZGameMgr.instance.MOREGAMES_URL_ANDROID);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        ZSingleton<ZAnalytics>.Instance.SendMoreGamesButton();
    }

	public void UseBird(int count)
	{
		if(m_currentHits >= GetCurrentShopPrice())
		{
			BuyBird(count);
		}
        else if (PlayerPrefs.GetInt("birdbought" + count) == 1)
        {
			ShopScene.instance.Back();
        }
        else
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        }
		m_eState = GAME_STATE.IDLE;
	}

	private void SetupBird()
	{
	}

	public int GetCurrentShopPrice()
	{
		return m_listPrices[m_currentPurchaseCount];
	}

	public void BuyBird(int count)
	{
		if(m_currentHits >= m_listPrices[m_currentPurchaseCount] && PlayerPrefs.GetInt("birdbought" + count) == 0)
		{
			m_currentHits -= m_listPrices[m_currentPurchaseCount];
			PlayerPrefs.SetInt ("Hit", m_currentHits);
			PlayerPrefs.SetInt ("birdbought" + count, 1);

			ZSingleton<ZAnalytics>.Instance.SendSpendShopItemEvent("birdbought" + count, m_listPrices[m_currentPurchaseCount]);
			ZSingleton<ZAnalytics>.Instance.SendCharComplete("char", m_currentPurchaseCount);
			
			m_currentPurchaseCount++;
			
			PlayerPrefs.SetInt("currentPurchaseCount", m_currentPurchaseCount);
			PlayerPrefs.Save ();

			ShopScene.instance.SetupScene(true, true);

			UpdateCoinBar(m_currentHits);

			if(m_currentPurchaseCount >= 15)
			{
                ZSingleton<ZPlatformCenterMgr>.Instance.PostUnlockAchievement("YOUR_ACHIEVEMENT_ID_BADGE");
			}
		}
        else if (PlayerPrefs.GetInt("birdbought" + count) == 1)
        {
			ShopScene.instance.Back();
        }
        else
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        }
	}

    public void OpenAchievements()
    {
        ZSingleton<ZPlatformCenterMgr>.Instance.OpenAchievements();
    }
	//-----------------------------------------------------------------------------------------------------------------------
	public void BuyBall(int count)
	{
		if(m_currentHits >= 250 && PlayerPrefs.GetInt("ballbought" + count) == 0)
		{
			m_currentHits -= 250;
			PlayerPrefs.SetInt ("Hit", m_currentHits);
			PlayerPrefs.SetInt ("ballbought" + count, 1);

			ZSingleton<ZAnalytics>.Instance.SendSpendShopItemEvent("ballbought" + count, m_listPrices[m_currentPurchaseCount]);
			ZSingleton<ZAnalytics>.Instance.SendCharComplete("ball", m_currentPurchaseCount);
			
			ShopScene.instance.SetupScene(true, false);
		}

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}


  	private void RefreshMode()
  	{		
  		ResetScore();

  	}


	public void PrevGameMode()
	{
		if(m_currentMode > 0)
			SetGameMode(m_currentMode - 1);
		else
			SetGameMode(m_modes.Length - 1);

		if(m_coins >= m_coinsNeeded && !shopShown)
		{
			m_itemAvailableText.SetActive(true);
			LeanTween.delayedCall(2, ShowShop);
			shopShown = true;
		}
	}

	public void NextGameMode()
	{
        if(m_currentMode < m_modes.Length - 1)
			SetGameMode(m_currentMode + 1);
		else
			SetGameMode(0);

        if (m_coins >= m_coinsNeeded && !shopShown)
        {
            m_itemAvailableText.SetActive(true);
            LeanTween.delayedCall(2, ShowShop);
            shopShown = true;
        }
	}

	public void ChangeSkinTest()
	{
		shaker.GetComponent<Image>().sprite = m_shakeSkins[0].image;
	}

	public void ChangeSkin(int skin)
	{
		shaker.GetComponent<Image>().sprite = m_shakeSkins[skin].image;
	}

	public void SetGameMode(int mode)
	{
        ShowModeButtons();

        m_objectWatchVideo.SetActive(false);

        if (m_currentMode >= 0 && m_modes[m_currentMode].name == "All Night Long")
        {
            PlayerPrefs.SetFloat("All Night Long Worth", shaker.currShake);
        }

        if (shaker)
        {
            shaker.SetBackToDefault();
            shaker.ResetContainer();
            shaker.UpdateContainerWorth();
            shaker.RandomizeColor();
            shaker.SetContainerLock(true);
            shaker.UseConsistentShaking(false);
            shaker.UseCombo(false);
        }

        m_timeKnown = true;


        m_Timebar.gameObject.SetActive(true);

        if (m_TimerObject)
            m_TimerObject.gameObject.SetActive(true);

        if (m_levelText)
            m_levelText.gameObject.SetActive(false);

        m_currentMode = mode;

        m_readyButton.SetActive(true);
        m_highScoreLabel.SetActive(true);
        m_finalScorelabel.SetActive(false);
        m_newHighScoreLabel.SetActive(false);
        m_cansLabel.SetActive(true);
        m_levelLabel.SetActive(false);

        m_enduranceModeButtons.SetActive(false);
        m_keepShaking.SetActive(false);

        m_timeBonusMode = false;
        m_timeResetMode = false;

        m_readyButton.SetActive(true);
        m_replayButton.SetActive(false);
        m_nextLevelButton.SetActive(false);
        m_resetButton.SetActive(false);
        m_neededLabel.SetActive(false);
 
		PlayerPrefs.SetInt("Saved Mode", mode);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioOpenCan);

		switch (m_modes[m_currentMode].name)
		{
			case "Quick":
                if (shaker)
                {
                    shaker.SetTo10sMode();
                }

                DEFAULT_DOWN_TIME = 10;
                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;
                m_coinsPerCan = 1;
                break;
			case "Vanilla":
                DEFAULT_DOWN_TIME = 30;
                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;
                m_coinsPerCan = 3;
				break;
			case "Endurance":
                if (shaker)
                    shaker.SetMode(50, 2);

                DEFAULT_DOWN_TIME = 20;
				m_currentDownTime = 10;
				m_timeBonusMode = true;
				m_amtTimeBonus = 1;
                m_timeKnown = false;
                m_coinsPerCan = 7;
 				break;
			case "All Night Long":
				DEFAULT_DOWN_TIME = 30;

                if (shaker)
                {
                    shaker.SetToEnduranceMode();
                    shaker.maxShake += 100 * PlayerPrefs.GetInt("HighScore" + m_modes[m_currentMode].name);
                    m_coinsPerCan = Mathf.RoundToInt(shaker.maxShake / 100.0f * 2);
                    shaker.SetContainerLock(false);
                }

                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;
                m_TimerObject.gameObject.SetActive(false);
				m_readyButton.SetActive(false);
				m_enduranceModeButtons.SetActive(true);
                m_keepShaking.SetActive(true);
                m_highScoreLabel.SetActive(false);
                m_cansLabel.SetActive(false);
                m_levelLabel.SetActive(true);
                break;
            case "Multipop":
                if (shaker)
                    shaker.SetMode(5, 5);

                DEFAULT_DOWN_TIME = 30;
                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;
                break;
            case "Strongman":
                if (shaker)
                    shaker.SetMode(1000, 2);

                DEFAULT_DOWN_TIME = 30;
                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;
                m_timeResetMode = true;
                m_coinsPerCan = 20;
                break;
           case "On The Edge":
                if (shaker)
                {
                    shaker.SetTo10sMode();
                    shaker.SetSafeShake(0.15f, 0.5f);
                    shaker.UseConsistentShaking(true);
                }

                DEFAULT_DOWN_TIME = 30;
                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;
                m_coinsPerCan = 2;
                break;
            case "Just The Tip":
                if (shaker)
                {
                    shaker.SetMode(100, 2);
                    shaker.UseConsistentShaking(true);
                    shaker.SetSafeShake(0.125f, 1, true);
                }

                DEFAULT_DOWN_TIME = 30;
                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;
                m_coinsPerCan = 12;
                break;
            case "Level":
                LoadLevel(m_currLevel);

                m_currentDownTime = DEFAULT_DOWN_TIME * m_timeModifier;

                m_highScoreLabel.SetActive(false);
                m_neededLabel.SetActive(true);
                break;
            default:
				break;

		}

        shaker.UpdateContainerWorth();
        m_coinsPerCan = Mathf.RoundToInt(m_coinsPerCan * m_coinMultiplier * m_coinsModifier);


        if (m_gameModeText)
        {
            if (m_modes[m_currentMode].name == "Level")
                m_gameModeText.text = m_modes[m_currentMode].displayName + " " + (m_currLevel + 1);
            else
                m_gameModeText.text = m_modes[m_currentMode].displayName;

            m_gameModeText.color = m_modes[m_currentMode].bgColor;
        }

        Camera.main.backgroundColor = m_modes[m_currentMode].bgColor;

        if (m_topFire && m_bottomFire)
        {
            var topFire = m_topFire.main;
            topFire.startColor = m_modes[m_currentMode].particleColor;

            var bottomFire = m_bottomFire.main;
            bottomFire.startColor = m_modes[m_currentMode].particleColor;
        }

        if (m_Timebar)
            m_Timebar.transform.localScale = new Vector3(Mathf.Min(1, m_currentDownTime / (DEFAULT_DOWN_TIME * m_timeModifier)), transform.localScale.y, transform.localScale.z);
	
        if (m_Timetext)
        {
            if (m_timeKnown)
            {
                m_Timetext.text = "" + Mathf.Ceil(m_currentDownTime) + ((m_timeBonusMode || m_timeResetMode) ? "+" : string.Empty);
            }
            else
            {
                if (m_Timetext)
                    m_Timetext.text = "?" + (m_timeBonusMode ? "+" : string.Empty);
            }
        }

        SetupLevel();
        shaker.UpdateContainerWorth();
        shaker.ResetContainer();
        shaker.ResetShakeSpeed();
		ResetScore();

        if (m_modes[m_currentMode].name != "All Night Long")
            m_currentScore = 0;
        else
            m_currentScore = PlayerPrefs.GetInt("HighScore" + m_modes[m_currentMode].name, 0);

        if(m_textScore)
        {
            if(m_modes[m_currentMode].name != "Level")
                m_textScore.text =  "" + PlayerPrefs.GetInt("HighScore" + m_modes[m_currentMode].name, 0);
            else
                m_textScore.text = "" + m_currQuota;
        }

        if (m_coinsPerCanText)
        {
            m_coinsPerCanText.text = "+" + m_coinsPerCan;
        }

        if (m_modes[m_currentMode].name == "All Night Long")
        {
            shaker.currShake = PlayerPrefs.GetFloat("All Night Long Worth", 0);
        }
	}

    void OnApplicationQuit()
    {
        if (m_modes[m_currentMode].name == "All Night Long")
        {
            PlayerPrefs.SetFloat("All Night Long Worth", shaker.currShake);
        }
    }

	void SpawnLevel()
	{
	}

	private int AdjustSpawnLevel()
	{
		if(m_currentScore > 45)
			return 0;	
		else
		if(m_currentScore > 30)
			return 1;
		else
		if(m_currentScore > 15)
			return 2;
		else
			return 3;
	}

    public void SetupLevel()
    {
        ZSingleton<ZObjectMgr>.Instance.ResetAll();

        m_eeState = EGAME_STATE.INGAME;

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

        m_ekState = KGAME_STATE.IDLE;

        ZSingleton<ZAnalytics>.Instance.SendLevelStart("mode" + m_currentMode, m_currentLevel, m_currentAttempts);
        PlayerPrefs.Save();

        m_objectParticlePerfect.GetComponent<ParticleSystem>().Clear();
        m_objectParticlePerfect.GetComponent<ParticleSystem>().Stop();

        m_objectParticleGood.GetComponent<ParticleSystem>().Clear();
        m_objectParticleGood.GetComponent<ParticleSystem>().Stop();

        if (m_Timebar)
            m_Timebar.transform.localScale = new Vector3(Mathf.Min(1, m_currentDownTime / (DEFAULT_DOWN_TIME * m_timeModifier)), transform.localScale.y, transform.localScale.z);

        if (m_timeKnown)
        {
            m_Timetext.text = "" + Mathf.Ceil(m_currentDownTime) + ((m_timeBonusMode || m_timeResetMode) ? "+" : string.Empty);
        }
        else
        {
            if (m_Timetext)
                m_Timetext.text = "?" + (m_timeBonusMode? "+" : string.Empty);
        }
        
    }

    public void ShowHomeUI()
    {
        m_eState = GAME_STATE.START;
    }

	private int GetCameraLevel()
	{
		int currLevel = Mathf.FloorToInt(m_currentLevel * 1.0f/20.0f);

		if(currLevel >= 2)
			currLevel = 2;

        if (m_currentLevel >= 100)
            currLevel = 3;

		return currLevel;
	}

	private void ContinueLevel()
	{
		ZSingleton<ZObjectMgr>.Instance.ResetAll();

		m_textScore.text = "" + m_currentScore;
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		ZSingleton<ZAnalytics>.Instance.SendSkipComplete();

		m_animateIn = true;
		m_eState = GAME_STATE.START;
	}

	private void ResetScore()
	{
		m_currentScore = 0;

        if(m_modes[m_currentMode].name == "Level")
            m_textScore.text = "" + (m_currQuota - m_currentScore);
        else
            m_textScore.text = "" + m_currentScore;
	}
	
	private float remapValue(float p_value, float p_from1, float p_to1, float p_from2, float p_to2)
	{
		return (p_value - p_from1) / (p_to1 - p_from1) * (p_to2 - p_from2) + p_from2;
	}

	private void PlayRandomPopSFX()
	{
        int index = UnityEngine.Random.Range(0, m_audioPop.Length);

        if (m_audioPop[index])
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioPop[index]);
	}
	
	private void PlayRandomYaySFX()
	{
		int index = UnityEngine.Random.Range(0, m_audioYay.Length);
		
		if(m_audioYay[index])
			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioYay[index]);
	}

    private void PlayRandomCongratsSFX()
    {
        int index = UnityEngine.Random.Range(0, m_audioCongrats.Length);

        if (m_audioCongrats[index])
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCongrats[index]);
    }

    private void PlayRandomTimesUpSFX()
    {
        int index = UnityEngine.Random.Range(0, m_audioMiss.Length);

        if (m_audioMiss[index])
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioMiss[index]);
    }

	private void MinimizeSpeechBubble()
	{
	}

	private void DropBar()
	{
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
		SlideInBar(1);
		LeanTween.delayedCall(0.4f, ShowGameReward);
	}

	private void ShowGameReward()
	{
		if(ZRewardsMgr.instance.WillShowRewardSuccess())
		{
            ZRewardsMgr.instance.ShowRewardSuccess();
            m_TimerObject.gameObject.SetActive(false);
		}
		
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	private void UnlockNewCharacter()
	{
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioScore);
		LeanTween.delayedCall(2.5f, UnlockShowShop);
	}

	private void UnlockShowShop()
	{
	}

	public void ShowShop()
	{
		m_shopUI.SetActive(true);
		m_itemAvailableText.SetActive(false);
	}

	public void CloseShop()
	{
		m_shopUI.SetActive(false);

        SetGameMode(m_currentMode);
		FinishUnlockItem(m_vendingMachineUI.GetComponent<Unlocker>().index, false);
	}

	private void SlideInBottomShare()
	{
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

		LeanTween.delayedCall(0.1f, DelayBeforeRewards);
	}

	private void DelayBeforeRewards()
	{
        LeanTween.delayedCall(0.4f, SlideInBottomRewards);
	}

	private void SlideInBottomRewards()
	{
        if (!m_objectWatchVideo.activeSelf)
        {
            m_replayButton.SetActive(true);
        }
        else
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
            LeanTween.moveLocalY(m_objectWatchVideo, -230, 0.3f).setEase(LeanTweenType.easeOutCubic);
            LeanTween.delayedCall(0.1f, RewardsDelayTime);
        }
	}

	private void RewardsDelayTime()
	{
        m_replayButton.SetActive(true);
	}

	private void SlidePlayBtn()
	{
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

	private void SlideBottomBarOut()
	{
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
        LeanTween.moveLocalY(m_objectWatchVideo, -737, 0.4f);
	}

    public void ShowBottomBar()
    {
    }

    public void ResetScreen()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

        if (m_coins >= m_coinsNeeded && !shopShown)
        {
            m_itemAvailableText.SetActive(true);
            LeanTween.delayedCall(2, ShowShop);
            shopShown = true;
        }

        m_countdown = false;
        ZSingleton<ZAudioMgr>.Instance.StopSFX(m_audioTimer);
        m_startTimer = false;

        m_comboBar.SetActive(false);
        m_shakeBar.SetActive(false);
        m_resetButton.SetActive(false);

        SetGameMode(m_currentMode);

        AnimateShopButton();
    }

    public void SlideOutBar()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
    }

    public void SlideInBar(float p_type)
	{
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);
	}

    public void LoadLevel(int level)
    {
        m_currLevel = level;

        if (level < m_levels.Count)
        {
            shaker.SetMode(m_levels[level].volume, 2);
            m_currQuota = m_levels[level].quota;
            m_coinsPerCan = level * level;
            DEFAULT_DOWN_TIME = m_levels[level].time;
            m_timeResetMode = m_levels[level].timeRecurring;
        }
        else
        {
            shaker.SetMode(25, 2);
            m_currQuota = 225 + ((m_currLevel - 50) * 5) + Mathf.FloorToInt((m_currLevel - 50) * 0.2f);
            m_coinsPerCan = Mathf.FloorToInt(Mathf.Pow(level, 1.5f));
            DEFAULT_DOWN_TIME = 75 + (m_currLevel - 50) - Mathf.FloorToInt((m_currLevel - 50) * 0.2f);
            m_timeResetMode = false;
        }
    }

    public void LoadContainer(int newContainer)
    {

    }
}
