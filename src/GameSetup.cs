/*
 * Runs one level of the game scene. Awake places the player at a spawn point and turns on the
 * level object chosen by the selected level number, and Start resets the static round flags, loads
 * the audio clips and sets the mission text. Once the player presses play, Update counts the timer
 * down and refreshes the target, time and cash texts every frame. It also turns the static flags
 * isCrashed, gameOver, isLevelFinish and the remaining time into a single fail or success outcome,
 * guarded by adShow, and other code can set those flags. On success it adds a coin bonus to the
 * CashPref balance and raises the saved unlock progress. Button handlers pause and resume through
 * Time.timeScale and the gameplay UI, move on or restart, and check the balance, while rewarded
 * video and purchase callbacks revive the player or unlock characters.
 */
using System.Collections;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Implements IGSSInAppPurchases so that handlerIAPItem can pass this object to the purchase
/// helper, which reports back through PurchaseSuccessful and PurchaseFailed.
/// </summary>
public class GameSetup : MonoBehaviour, IGSSInAppPurchases
{
    public GameObject cutscene;
    public GameObject gamePlayBar;
    public GameObject timeBar;
    public GameObject howToPlay;
    public GameObject loading;
    public GameObject GotoNextLevelPanel;
    public GameObject Playerhulk;
    public GameObject unlockallmonsters_panel;
    public GameObject Lvl4and5Statement;
    public GameObject directionallight;


    public GameObject successDialogue;

    public GameObject timeUpDialogue;
    public GameObject missionStatementDialogue;

    public GameObject pauseButton;
    public GameObject pauseDialogue;
    public GameObject crashDialogue;
    public GameObject gameOverDialogue;
    public GameObject controls;
    public GameObject vehicleControls;

    public GameObject UseGunInLevel3Panel;
    /// <summary>
    /// The gun button is shown at Start. On levels above 3, lvl1_2_gun_panel_opened swaps it for
    /// firing_btn and adjusts the two knife buttons.
    /// </summary>
    public GameObject lvl1_2_gun_btn, firing_btn, knife_btn, knife_attack_btn;
    /// <summary>
    /// ClearUI hides these whenever a dialogue opens and ShowUI shows them again, so every entry
    /// must be assigned.
    /// </summary>
    public GameObject[] GamePlayObjects;
    /// <summary>
    /// LevelDelay hides all of these together once the swipe hint time has passed.
    /// </summary>
    public GameObject[] otherUIObjects;
    public TextMesh goalCountText;
    public Text successCoinText;
    public Text distanceText;
    public Text timeText;
    public Text targetText;
    public Text levelCompletetext, levelfailtext;
    public Text[] cashTexts;
    /// <summary>
    /// Length of the round in seconds. It is both the start of the countdown and the divisor of the
    /// time share in the success bonus, so it must be above zero.
    /// </summary>
    public float maxTime;
    /// <summary>
    /// Static, and it holds the seconds remaining, not the seconds elapsed. Start and btn_Play set
    /// it to maxTime, and Update lowers it while isTimeCount is true.
    /// </summary>
    public static float timePassed;
    private float seconds;
    private float minutes;
    private bool timeUp;
    public int maxGoalCount;
    /// <summary>
    /// These static flags keep their values across a scene load, so Start resets them for each new
    /// level.
    /// </summary>
    public static bool isLevelFinish;

    public static bool isCrashed;
    public static bool gameOver;
    /// <summary>
    /// True whenever the round is not running: before btn_Play, while a dialogue is open and after
    /// the end. While it is true, Escape cannot open the pause dialogue.
    /// </summary>
    public static bool pauseActive;
    /// <summary>
    /// A one-shot guard. The fail block and the success block in Update each clear it, so only the
    /// first end state reached is handled.
    /// </summary>
    public static bool adShow;
    public int rewardedCash;
    private AudioSource audioSource;
    private AudioClip buttonSound;
    public GameObject swipeSprite;
    public static bool MissionStart;
   

    public float currentHealth;
    public float maxHealth;
    public Image healthProgress;
    /// <summary>
    /// Gates the countdown in Update. Pause and HowToPlay clear it, and Resume and btn_Play set it.
    /// </summary>
    public bool isTimeCount;
    public AudioClip levelComplete;
    public AudioClip levelFail;
    public AudioClip gamePlay;

    private bool instructFlag;
    public Text instructionText;
    public Text levelNoText;
    public Text missionStatement;
    public GameObject levelInstruction;

    public bool isShootingPlay;
    public int maxBullet = 0;
    /// <summary>
    /// Copied from the GamePlay component in Start and used as the denominator of the target
    /// counter.
    /// </summary>
    private int maxTarget;
    /// <summary>
    /// Copied from LevelSelection.LevelSelect in Awake. It is not updated when btn_next or
    /// MovetoNextLevelOnVideoComplete advance the selection, so later code in the same scene still
    /// sees the level that was played.
    /// </summary>
    public static int levelNo;
    public static float bulletCount;

    public GameObject[] players;
    public GameObject[] targets;
    public Texture[] playerTextures;
    public Material playerMaterial;
    public MeshRenderer vehicleMesh;
    public GameObject env;
    public GameObject trafficSystem;
    public GameObject PlayerCam;
    /// <summary>
    /// Indexed together with Levels by the group position worked out in Awake.
    /// </summary>
    public GameObject[] PlayerSpawnPoints;
    public GameObject[] Levels;
    public GameObject player;

    /// <summary>
    /// Seconds the swipe hint stays visible after btn_Play. It also offsets when the new feature
    /// sprites appear and disappear.
    /// </summary>
    public float maxSwipeTime = 5;
    public bool showMissionStatement = true;
    public Button[] rewardedVideoBtns;
    public int level1totals;
    public int level1totals2;


    public static bool move_to_next_level_bool = false;
    public PELDERIXInAppPurchases pelderixInApp;
    public GameObject[] NewFeaturesSprites;
    public HWRWeaponSystem.GunHanddle gunhandler;

    /// <summary>
    /// Both rewarded video events call RevivePlayer. OnDisable removes the same handlers, so a
    /// disabled or destroyed instance is no longer called after the scene changes.
    /// </summary>
    void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += RevivePlayer;
        UnityAdvertisement.OnRewardedVideoCompletedEvent += RevivePlayer;
    }

    void OnDisable()
    {
        UnityAdvertisement.OnRewardedVideoCompletedEvent -= RevivePlayer;
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RevivePlayer;
    }


    // Use this for initialization
    void Awake()
    {
        Debug.Log("level Selection" + LevelSelection.LevelSelect);

        Playerhulk.SetActive(false);
        // btn_restart writes this flag before reloading, which makes the unlock panel open once in
        // the reloaded scene. The flag is cleared at once so later loads skip the panel.
        if (PlayerPrefs.GetInt("MonsterPanelopen") == 1)
        {
            unlockallmonsters_panel.SetActive(true);
            PlayerPrefs.SetInt("MonsterPanelopen", 0);
            GameAnalytics.NewDesignEvent("UINavigation:AfterGameOver:Unlock_all_monsters_panel:PanelOpened");
        }


        // Applies the texture whose index matches the selected character. If SelectCount falls
        // outside the array, the material keeps its current texture.
        for (int i = 0; i < playerTextures.Length; i++)
        {
            if (PlayerSelection.SelectCount == i)
            {
                playerMaterial.mainTexture = playerTextures[i];
            }
        }
        // The prison prefab is placed at the origin, and any other environment goes at a fixed
        // offset.
        if (env)
        {
            if (env.gameObject.name == "PrisonEnviornment")
            {
                Instantiate(env, new Vector3(0f, 0f, 0f), Quaternion.identity);
            }
            else
            {
                Instantiate(env, new Vector3(-44.946f, 8.3f, 35.2f), Quaternion.identity);
            }
        }
        if (trafficSystem)
        {
        }
        // Removes a music object left over from an earlier scene, found by name, before Start
        // plays this level's own clip.
        if (GameObject.Find("BackgroundMusic"))
            Destroy(GameObject.Find("BackgroundMusic"));
        levelNo = LevelSelection.LevelSelect;

        // Two-digit label, so level 7 shows as Level 07.
        levelNoText.text = "Level " + levelNo.ToString("00");
        for (int i = 0; i < PlayerSpawnPoints.Length; i++)
        {
            // Levels repeat in groups of five. Levels 1, 6, 11, 16 and 21 use spawn point and Levels
            // entry 0, levels 2, 7, 12, 17 and 22 use entry 1, and so on. Levels must have at least as
            // many entries as PlayerSpawnPoints.
            if (LevelSelection.LevelSelect == (1 + i) || LevelSelection.LevelSelect == (6 + i) ||
                LevelSelection.LevelSelect == (11 + i) || LevelSelection.LevelSelect == (16 + i) || LevelSelection.LevelSelect == (21 + i))
            {
                player.transform.position = PlayerSpawnPoints[i].transform.position;
                player.transform.eulerAngles = PlayerSpawnPoints[i].transform.eulerAngles;
                Levels[i].SetActive(true);
            }
        }
        GameAnalytics.NewDesignEvent("levelProgression:" + LevelSelection.LevelSelect + ":Level_started");
    }


    // Use this for initialization
    void Start()
    {
        ConsoliPELDERIXUtills.hideBanner();

        // These are reset here because the statics still hold the previous level's values after a
        // scene load.
        bulletCount = maxBullet;
        timePassed = 0;
        HealthManager.laserOnce = false;

        // Requires a GamePlay component on this same object.
        maxTarget = GetComponent<GamePlay>().maxTarget;
        if (LevelSelection.LevelSelect == 1)
        {
            missionStatement.text = "Find your way to get out of prison by killing all police men!";
        }
        else
        {
            missionStatement.text = "Find your way to get out of prison by killing all police men! \n" +
                                    "Note watch out the smoke and blue light" + (char)3;
        }
        adShow = true;
        rewardedCash = 100;
        MissionStart = false;
        // Time.timeScale is global and may still be zero from a pause or a panel in the previous
        // scene.
        Time.timeScale = 1;
        timePassed = maxTime;
        // Stays true until btn_Play, so the Escape key cannot pause before the mission starts.
        pauseActive = true;

        timeUp = false;
        isCrashed = false;
        isLevelFinish = false;
        gameOver = false;
        instructFlag = true;

        levelComplete = Resources.Load<AudioClip>("levelComplete");
        levelFail = Resources.Load<AudioClip>("levelFailed");
        gamePlay = Resources.Load<AudioClip>("gamePlay");
        buttonSound = Resources.Load<AudioClip>("button");

        if (GetComponent<AudioSource>())
        {
            audioSource = GetComponent<AudioSource>();
        }
        GetComponent<AudioSource>().clip = gamePlay;
        GetComponent<AudioSource>().Play();

        // Levels 2 and 4 start dark: the directional light is switched off and the ambient colour
        // set to black. LightDelay then raises the ambient colour in two steps, after 3 and 5
        // seconds of scaled time.
        if (LevelSelection.LevelSelect == 2 || LevelSelection.LevelSelect == 4)
        {
            directionallight.gameObject.GetComponent<Light>().enabled = false;
            RenderSettings.ambientSkyColor = new Color(0f, 0f, 0f, 0f);
            StartCoroutine(LightDelay());
        }

        // The gun button is shown on every level. What pressing it does depends on the level, as
        // handled in lvl1_2_gun_panel_opened.
        lvl1_2_gun_btn.SetActive(true);
    }

    IEnumerator LightDelay()
    {
        yield return new WaitForSeconds(3f);
        RenderSettings.ambientSkyColor = new Color(0.1397059f, 0.1397059f, 0.1397059f, 1f);
        yield return new WaitForSeconds(2f);
        RenderSettings.ambientSkyColor = new Color(0.1911765f, 0.1869593f, 0.1869593f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (gameOver)
        {
            // This runs every frame, so the mission statement dialogue cannot stay open once the
            // round is lost.
            missionStatementDialogue.SetActive(false);
        }
        if (targetText)
        {
            // GamePlay.targetCount is read every frame. For example, 2 of 5 shows as 2/5.
            targetText.text = GamePlay.targetCount + "/" + maxTarget;
        }
        if (isTimeCount)
        {
            // Time.deltaTime is zero while timeScale is zero, so the countdown also stands still
            // during a pause. Display example: 42.6 s left of 60 shows as 043/060.
            timePassed -= Time.deltaTime;
            timeText.text = Mathf.Round(timePassed).ToString("000") + "/" + maxTime.ToString("000");
        }

        // The saved balance is read again every frame, so earning or spending anywhere shows on
        // all cash texts by the next frame.
        foreach (var text in cashTexts)
        {
            text.text = string.Empty + PlayerPrefs.GetInt("CashPref");
        }
        if (Input.GetKeyDown(KeyCode.Escape) && !pauseActive)
        {
            Pause();
        }
        // && binds tighter than ||, so a time-out passes this test only while adShow is true, but
        // a crash or game over passes it on every frame. The inner adShow check then limits the
        // fail handling to one run. A crash wins over game over, which wins over a time-out.
        if (adShow == true && ((timePassed <= 0) && timeUp == false) || isCrashed || gameOver)
        {
            if (adShow)
            {
                timeUp = true;
                adShow = false;
                audioSource.PlayOneShot(levelFail);
                pauseActive = true;
                pauseButton.SetActive(false);
                if (isCrashed)
                {
                    crashDialogue.SetActive(true);
                }
                else if (gameOver)
                {
                    gameOverDialogue.SetActive(true);
                }
                else if (timePassed <= 0)
                {
                    timeUpDialogue.SetActive(true);
                }
                ClearUI();
                ConsoliPELDERIXUtills.showAd(2);
            }
        }
        // Runs after the fail block in the same frame, so if both end states are set at once, the
        // fail block clears adShow first and this block is skipped.
        if (isLevelFinish && adShow)
        {
            adShow = false;
            // The time part is the share of time left in percent. Example: 45 s left of 60,
            // health 80, maxTarget 5 gives (75 + 80) * 2 + 4 * 20 = 390.
            var coinTargetbonus = ((int) (timePassed / maxTime * 100) + (int) player.GetComponent<HealthManager>().currentHealth) * 2 + (GetComponent<GamePlay>().maxTarget - 1) * 20;
            // The bonus is added to the saved balance only once, because adShow was cleared just
            // above.
            PlayerPrefs.SetInt("CashPref", PlayerPrefs.GetInt("CashPref") + (coinTargetbonus));
            audioSource.PlayOneShot(levelComplete);
            pauseActive = true;
            isTimeCount = false;
            successDialogue.SetActive(true);
            ConsoliPELDERIXUtills.showAd(2);
            successCoinText.text =
                string.Empty + (coinTargetbonus);

            // Unlock progress is counted per mission, five levels to a mission. Example: level 7
            // in mission 2 gives 7 - 5 + 1 = 3, so Mission2LevelOpen becomes at least 3. A higher
            // stored value is never lowered.
            if (PlayerPrefs.GetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen") < (levelNo - (MissionSelection.MissionSelect - 1) * 5 + 1))
            {
                PlayerPrefs.SetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen", (levelNo - (MissionSelection.MissionSelect - 1) * 5 + 1));
            }
            // Finishing every fifth level opens the next mission. For example, level 10 in mission
            // 2 raises MissionOpen to 3 if it was lower.
            if (levelNo % 5 == 0 && PlayerPrefs.GetInt("MissionOpen") < (MissionSelection.MissionSelect + 1))
            {
                PlayerPrefs.SetInt("MissionOpen", MissionSelection.MissionSelect + 1);
            }
            ClearUI();
        }
    }

    /// <summary>
    /// Called by each dialogue opener, and ShowUI reverses it.
    /// </summary>
    public void ClearUI()
    {
        foreach (var obj in GamePlayObjects)
        {
            obj.SetActive(false);
        }
    }

    public void ShowUI()
    {
        foreach (var obj in GamePlayObjects)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Setting timeScale to 0 also freezes every coroutine waiting on WaitForSeconds, such as the
    /// swipe hint and light delays, until Resume sets it back to 1.
    /// </summary>
    public void Pause()
    {
        ConsoliPELDERIXUtills.showAd(3);
        ConsoliPELDERIXUtills.showBanner();

        audioSource.PlayOneShot(buttonSound);

        ClearUI();
        pauseActive = true;
        pauseDialogue.SetActive(true);
        isTimeCount = false;
        Time.timeScale = 0;
    GameAnalytics.NewDesignEvent("UINavigation:PausePanel:PanelOpned");
        
    }

    /// <summary>
    /// Counterpart of Pause: it restores time, the countdown, the gameplay UI and the Escape key.
    /// </summary>
    public void Resume()
    {
        Time.timeScale = 1;
        isTimeCount = true;
        Debug.Log("Resume");
        GameAnalytics.NewDesignEvent("UINavigation:PausePanel:ResumeBtnClicked");
        ConsoliPELDERIXUtills.hideBanner();

        audioSource.PlayOneShot(buttonSound);

        ShowUI();
        pauseActive = false;
        pauseDialogue.SetActive(false);
    }

    /// <summary>
    /// Freezes time and stops the countdown. Unlike Pause, it leaves pauseActive and the gameplay
    /// UI unchanged.
    /// </summary>
    public void HowToPlay()
    {
        audioSource.PlayOneShot(buttonSound);
        isTimeCount = false;
        ConsoliPELDERIXUtills.showBanner();
        howToPlay.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Subtracts the amount from the saved CashPref balance without reading the current value
    /// first.
    /// </summary>
    public void CoinsDeduction(int coinsDeduction)
    {
        PlayerPrefs.SetInt("CashPref", PlayerPrefs.GetInt("CashPref") - coinsDeduction);
    }

    /// <summary>
    /// Raises both this script's currentHealth and the HealthManager on the object named Player.
    /// This lookup is by name, while RevivePlayer looks the player up by tag.
    /// </summary>
    public void HealthIncrement(int health)
    {
        currentHealth += health;
        GameObject.Find("Player").GetComponent<HealthManager>().currentHealth += health;
    }

    /// <summary>
    /// Starts the round: time runs, the countdown restarts from maxTime, Escape becomes usable, and
    /// two coroutines start, one to hide the swipe hint and one to show a new feature sprite.
    /// </summary>
    public void btn_Play()
    {
        audioSource.PlayOneShot(buttonSound);
        if (swipeSprite)
        {
            swipeSprite.SetActive(true);
        }
        isTimeCount = true;
        Time.timeScale = 1;
        MissionStart = true;
        StartCoroutine(LevelDelay(maxSwipeTime));
        StartCoroutine(wait_to_display_newfeature_sprite());
       
        pauseActive = false;
        timePassed = maxTime;
        ShowUI();
        missionStatementDialogue.SetActive(false);
    }
    /// <summary>
    /// With the default maxSwipeTime of 5, the sprite for level 2, 3 or 4 appears 6 s after play
    /// unless the robot is transformed, and all three sprites are hidden 7 s later, at 13 s. The
    /// hide step always touches indexes 0 to 2, so NewFeaturesSprites needs at least three entries
    /// on every level.
    /// </summary>
    public IEnumerator wait_to_display_newfeature_sprite()
    {
        yield return new WaitForSeconds(maxSwipeTime + 1);
        if (LevelSelection.LevelSelect == 2 && !RobotTransformation.isTransformed)
        {
            NewFeaturesSprites[0].SetActive(true);
            
        }
        if (LevelSelection.LevelSelect == 3 && !RobotTransformation.isTransformed)
        {
            NewFeaturesSprites[1].SetActive(true);
           
        }
        if (LevelSelection.LevelSelect == 4 && !RobotTransformation.isTransformed)
        {
            NewFeaturesSprites[2].SetActive(true);
           
        }
        yield return new WaitForSeconds(maxSwipeTime + 2);
        NewFeaturesSprites[0].SetActive(false);
        NewFeaturesSprites[1].SetActive(false);
        NewFeaturesSprites[2].SetActive(false);
    }

    public void btn_BonusBackPanel()
    {
        Time.timeScale = 1;
        Lvl4and5Statement.SetActive(false);
        ShowUI();
    }

    /// <summary>
    /// Opens the bonus panel with time frozen. btn_BonusBackPanel restores time and the gameplay
    /// UI.
    /// </summary>
    public void btn_Bonus()
    {
        Time.timeScale = 0f;
        Lvl4and5Statement.SetActive(true);
        ClearUI();
        GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:BonusBtnClicked:PanelOpened");
    }

    /// <summary>
    /// Loads the scene at build index 0.
    /// </summary>
    public void btn_main()
    {
        loading.SetActive(true);
        audioSource.PlayOneShot(buttonSound);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Finishing the last level of a group of five moves on to the next mission. For example, level
    /// 5 in mission 1 leads to level 6 in mission 2.
    /// </summary>
    public void btn_next()
    {
        Time.timeScale = 1;
        if (levelNo % 5 == 0)
        {
            MissionSelection.MissionSelect++;
        }
        audioSource.PlayOneShot(buttonSound);
        LevelSelection.LevelSelect++;
        SceneManager.LoadScene("loadingScene");
    }

    public void ChangeScene(int sceneNo)
    {
        audioSource.PlayOneShot(buttonSound);
        Application.LoadLevel(sceneNo);
    }

    /// <summary>
    /// Reloads the current scene by index and sets MonsterPanelopen so the reloaded scene's Awake
    /// opens the unlock panel once. The lines after the load call still run within this call.
    /// </summary>
    public void btn_restart()
    {
        Time.timeScale = 1;
        audioSource.PlayOneShot(buttonSound);
        loading.SetActive(true);
        StartCoroutine(waitForSceneToload());
        Application.LoadLevel(Application.loadedLevel);
        PlayerPrefs.SetInt("MonsterPanelopen", 1);
        ConsoliPELDERIXUtills.showAd(2);
        GameAnalytics.NewDesignEvent("UINavigation:RestartBtnClicked");
    }

    /// <summary>
    /// Waits 2 s of scaled time, so it only finishes while timeScale is above zero. Its callers set
    /// timeScale to 1 first.
    /// </summary>
    private IEnumerator waitForSceneToload()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("loadingScene");
    }

    /// <summary>
    /// After the given seconds of scaled time, hides the swipe hint and every entry of
    /// otherUIObjects.
    /// </summary>
    IEnumerator LevelDelay(float time)
    {
        yield return new WaitForSeconds(time);
        if (swipeSprite)
        {
            swipeSprite.SetActive(false);
        }
        foreach (var obj in otherUIObjects)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// After the delay, shows the mission statement, switches to the player camera and turns off
    /// the object named ActionCamera. GameObject.Find only returns active objects, so ActionCamera
    /// must still be active at that point.
    /// </summary>
    IEnumerator ActionCamDelay(float time)
    {
        yield return new WaitForSeconds(time);
        missionStatementDialogue.SetActive(true);
        PlayerCam.SetActive(true);
        GameObject.Find("ActionCamera").SetActive(false);
    }

    /// <summary>
    /// Hides the gameplay UI at once but sets gameOver only after the delay. Update then shows the
    /// game over dialogue.
    /// </summary>
    public void GameOver(float timeDelay)
    {
        ClearUI();
        Debug.Log("LevelFailed");
        StartCoroutine(GameOverDelay(timeDelay));
    }

    /// <summary>
    /// Hides the gameplay UI at once. After the delay, isLevelFinish is set, and Update pays the
    /// bonus and opens the success dialogue.
    /// </summary>
    public void LevelFinish(float timeDelay)
    {
        ClearUI();
        StartCoroutine(LevelFinishDelay(timeDelay));
    }

    /// <summary>
    /// Chooses the message from the balance before Update adds this level's bonus, since both
    /// happen with no frame in between. Example: a balance of 500 falls in the 400 to 799 band and
    /// gives the 30% text. The 12000 to 89999 band shares the 90% text. A balance of 90000 or more,
    /// or below zero, matches no branch and leaves the text as it was.
    /// </summary>
    IEnumerator LevelFinishDelay(float time)
    {
        Debug.Log("Finish");
        yield return new WaitForSeconds(time);
        isLevelFinish = true;
        GameAnalytics.NewDesignEvent("levelProgression:" + LevelSelection.LevelSelect + ":LevelCompleted");
        Debug.Log("LevelCompleted " + LevelSelection.LevelSelect);
        if (PlayerPrefs.GetInt("CashPref") == 0)
        {
            levelCompletetext.text = "Improve your score";
        }
        if (PlayerPrefs.GetInt("CashPref") > 0 && PlayerPrefs.GetInt("CashPref") < 150)
        {
            levelCompletetext.text = "Your score is better then 10% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 150 && PlayerPrefs.GetInt("CashPref") < 400)
        {
            levelCompletetext.text = "Your score is better then 20% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 400 && PlayerPrefs.GetInt("CashPref") < 800)
        {
            levelCompletetext.text = "Your score is better then 30% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 800 && PlayerPrefs.GetInt("CashPref") < 1800)
        {
            levelCompletetext.text = "Your score is better then 40% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 1800 && PlayerPrefs.GetInt("CashPref") < 3000)
        {
            levelCompletetext.text = "Your score is better then 50% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 3000 && PlayerPrefs.GetInt("CashPref") < 5000)
        {
            levelCompletetext.text = "Your score is better then 60% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 5000 && PlayerPrefs.GetInt("CashPref") < 7000)
        {
            levelCompletetext.text = "Your score is better then 70% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 7000 && PlayerPrefs.GetInt("CashPref") < 9000)
        {
            levelCompletetext.text = "Your score is better then 80% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 9000 && PlayerPrefs.GetInt("CashPref") < 12000)
        {
            levelCompletetext.text = "Your score is better then 90% users";
        }
        if (PlayerPrefs.GetInt("CashPref") >= 12000 && PlayerPrefs.GetInt("CashPref") < 90000)
        {
            levelCompletetext.text = "Your score is better then 90% users";
        }
    }

    /// <summary>
    /// Works like LevelFinishDelay, but sets gameOver and fills the failure text from the same
    /// balance bands.
    /// </summary>
    IEnumerator GameOverDelay(float time)
    {
        yield return new WaitForSeconds(time);
        gameOver = true;
        GameAnalytics.NewDesignEvent("levelProgression:" + LevelSelection.LevelSelect + ":Level_failed");


        if (PlayerPrefs.GetInt("CashPref") == 0)
        {
            levelfailtext.text = "Retry again";
        }
        if (PlayerPrefs.GetInt("CashPref") > 0 && PlayerPrefs.GetInt("CashPref") < 150)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 10% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 150 && PlayerPrefs.GetInt("CashPref") < 400)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 20% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 400 && PlayerPrefs.GetInt("CashPref") < 800)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 30% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 800 && PlayerPrefs.GetInt("CashPref") < 1800)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 40% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 1800 && PlayerPrefs.GetInt("CashPref") < 3000)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 50% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 3000 && PlayerPrefs.GetInt("CashPref") < 5000)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 60% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 5000 && PlayerPrefs.GetInt("CashPref") < 7000)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 70% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 7000 && PlayerPrefs.GetInt("CashPref") < 9000)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 80% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 9000 && PlayerPrefs.GetInt("CashPref") < 12000)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 90% users";
            }
        }
        if (PlayerPrefs.GetInt("CashPref") >= 12000 && PlayerPrefs.GetInt("CashPref") < 90000)
        {
            if (LevelSelection.LevelSelect >= 1 || LevelSelection.LevelSelect <= 5)
            {
                levelfailtext.text = "Your score is less then 90% users";
            }
        }
    }

    IEnumerator InstructionDelay(float time)
    {
        yield return new WaitForSeconds(time);
        if (LevelSelection.LevelSelect == 1)
        {
            instructionText.text = "Destroy all policemen and clear the level";
        }
    }

    public void ButtonCheck()
    {
        Debug.Log("Button Pressed");
    }

    void DestroyOnLoadObjects()
    {
        var scene = SceneManager.GetSceneByName("DontDestroyOnLoad");
        var rootObj = scene.GetRootGameObjects();
        foreach (var obj in rootObj)
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Called by either rewarded video event. It reopens play by clearing pauseActive and timeUp
    /// and hiding the game over dialogue, and it finds the player by the Player tag.
    /// </summary>
    public void RevivePlayer()
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        player.GetComponent<HealthManager>().Revive();
        pauseActive = timeUp = false;
        gameOverDialogue.SetActive(false);
        ShowUI();
    }

    public void ShowRewardedVideo()
    {
        ConsoliPELDERIXUtills.showRewardedVideo();
    }

    /// <summary>
    /// Loads loadingScene after 2 s. Unlike btn_next, it leaves LevelSelection and MissionSelection
    /// unchanged.
    /// </summary>
    public void improveScore()
    {
        Time.timeScale = 1;
        audioSource.PlayOneShot(buttonSound);
        StartCoroutine(waitForSceneToload());
        ConsoliPELDERIXUtills.showAd(2);
        GameAnalytics.NewDesignEvent("UINavigation:ImprovebuttonClicked");
    }
    public void unlock_all_levels()
    {
        // Runs when the balance is 10000 or more. No coins are deducted here.
        if (PlayerPrefs.GetInt("CashPref") >= 10000)
        {
            PlayerPrefs.SetInt("MissionOpen", 5);
            PlayerPrefs.SetInt("Mission1LevelOpen", 5);
            PlayerPrefs.SetInt("Mission2LevelOpen", 5);
            PlayerPrefs.SetInt("Mission3LevelOpen", 5);
            PlayerPrefs.SetInt("Mission4LevelOpen", 5);
            PlayerPrefs.SetInt("Mission5LevelOpen", 5);
            GameAnalytics.NewDesignEvent("UINavigation:Unlock_All_Levels_10000Coins");
        }
    }
    /// <summary>
    /// Like unlock_all_levels, it only checks the balance threshold and deducts nothing.
    /// </summary>
    public void remove_ads()
    {
        if (PlayerPrefs.GetInt("CashPref") >= 20000)
        {
            ConsoliPELDERIXUtills.removeAds();
            GameAnalytics.NewDesignEvent("UINavigation:RemoveAds_20000Coins");
        }
    }

    /// <summary>
    /// Waits 2 s, then freezes time and shows the next level panel, which CrossClicked closes.
    /// </summary>
    IEnumerator GotoNextLevel()
    {

        yield return new WaitForSeconds(2f);
        Time.timeScale = 0;

        GotoNextLevelPanel.SetActive(true);
    }

    /// <summary>
    /// Closing the offer ends the round. With no time left it shows the time-up dialogue directly.
    /// Otherwise it sets gameOver, which Update turns into the game over dialogue while adShow is
    /// still true.
    /// </summary>
    public void CrossClicked()
    {
        if (GotoNextLevelPanel.activeSelf)
        {
            GotoNextLevelPanel.SetActive(false);
            if (timePassed <= 0)
            {
                timeUpDialogue.SetActive(true);
            }
            else
            {
                gameOver = true;
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as GotoNextLevel, but for the unlock panel.
    /// unlock_all_monsters_cross closes the panel and brings back the mission statement.
    /// </summary>
    public IEnumerator unlock_all_monsters()
    {
        yield return new WaitForSeconds(2f);
        //show unlock all monsters panel

        Time.timeScale = 0;
        unlockallmonsters_panel.SetActive(true);
    }

    public void unlock_all_monsters_cross()
    {
        missionStatementDialogue.SetActive(true);
        unlockallmonsters_panel.SetActive(false);
    }

    /// <summary>
    /// Advances the level the same way btn_next does, then records unlock progress. MissionSelect
    /// has already been incremented when the formula runs, so level 5 moves to mission 2 and gives
    /// 5 - 5 + 1 = 1. levelNo still holds the finished level, because only LevelSelection is
    /// incremented. The writes after LoadScene still run in this call.
    /// </summary>
    public void MovetoNextLevelOnVideoComplete()
    {
        Time.timeScale = 1;
        if (levelNo % 5 == 0)
        {
            MissionSelection.MissionSelect++;
        }
        audioSource.PlayOneShot(buttonSound);
        LevelSelection.LevelSelect++;
        SceneManager.LoadScene("loadingScene");
        if (PlayerPrefs.GetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen") < (levelNo - (MissionSelection.MissionSelect - 1) * 5 + 1))
        {
            PlayerPrefs.SetInt("Mission" + MissionSelection.MissionSelect + "LevelOpen", (levelNo - (MissionSelection.MissionSelect - 1) * 5 + 1));
        }
        GameAnalytics.NewDesignEvent("RewardedVideo:GamePlayScreen:MovetoNextLevel:VideoCompleted");
    }
    /// <summary>
    /// On levels 1 to 3, opens a panel with time frozen, which lvl1_2_gun_panel_back undoes. From
    /// level 4 on, the gun button is replaced by the firing button, knife_attack_btn is hidden and
    /// knife_btn is shown.
    /// </summary>
    public void lvl1_2_gun_panel_opened()
    {
        //show gun panel


        if (LevelSelection.LevelSelect <= 3)
        {
            Time.timeScale = 0;
            UseGunInLevel3Panel.SetActive(true);
            ClearUI();
            GameAnalytics.NewDesignEvent("UINavigation:gun_panel_in_level1:PanelOpened");

        }
        else
        {
            lvl1_2_gun_btn.SetActive(false);
            firing_btn.SetActive(true);
            if (knife_attack_btn.activeSelf == true)
            {
                knife_attack_btn.SetActive(false);
            }
            if (knife_btn.activeSelf == false)
            {
                knife_btn.SetActive(true);
            }

            GameAnalytics.NewDesignEvent("UINavigation:GunButtonPressedLevel4:FiringEnabled");
        }
    }

    public void Firing()
    {
        gunhandler.Shoot_true();
    }

    public void lvl1_2_gun_panel_back()
    {
        Time.timeScale = 1;
        UseGunInLevel3Panel.SetActive(false);
        ShowUI();
    }
    /// <summary>
    /// The flag is written after LoadScene is called. It still takes effect because the method
    /// keeps running after that call.
    /// </summary>
    public void Unlock_all_monsters_ButtonPressed()
    {
        SceneManager.LoadScene("PlayerSelection");
        PlayerPrefs.SetInt("gotoPlayerSelection", 1);

        GameAnalytics.NewDesignEvent("UINavigation:AfterGameOver:Unlock_all_monsters_btnClicked:PlayerSelectionOpened");

    }



    /// <summary>
    /// Passes the item id and this object, as an IGSSInAppPurchases, to the purchase helper.
    /// </summary>
    public void handlerIAPItem(string id)
    {
        PELDERIXInAppPurchases.PurchaseItem(id, this);
    }




    /// <summary>
    /// Only the SKU at index 8 is checked, and a failure for any other id does nothing here.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        if (pelderixInApp.SKUS[8].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock All monsters  InApp Canceled ###########################");

        }
    }


    /// <summary>
    /// A successful purchase of the SKU at index 8 marks eight characters as bought.
    /// PlayerPrefs.Save then writes them to disk at once rather than waiting for the application to
    /// quit.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(pelderixInApp.SKUS[8].ID))
        {
            //unlock all monsters
            PlayerPrefs.SetInt("Player1Buy", 1);
            PlayerPrefs.SetInt("Player2Buy", 1);
            PlayerPrefs.SetInt("Player3Buy", 1);
            PlayerPrefs.SetInt("Player4Buy", 1);
            PlayerPrefs.SetInt("Player5Buy", 1);
            PlayerPrefs.SetInt("Player6Buy", 1);
            PlayerPrefs.SetInt("Player7Buy", 1);
            PlayerPrefs.SetInt("Player8Buy", 1);
            PlayerPrefs.Save();
        }
    }
}
