/*
 * Provides a "jump to destroy" ability. jump_panel_true either pauses and shows an unlock panel,
 * or runs the jump at once. The panel appears on level 1 only while the "UnlockJump" PlayerPrefs
 * flag is 0. jump_and_destroy resumes time, raises the "destroy_jump" animator bool for 2 seconds,
 * hides the panel and button, restores the HUD, starts a delayed camera shake and reports
 * analytics. Buying SKU 5 stores the flag and runs the jump. jump_effect separately zeroes the
 * health of nearby enemies.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using GameAnalyticsSDK;
using UnityEngine.Events;

public class Hulk_rewarded_video : MonoBehaviour,IGSSInAppPurchases {
    Animator anim;
    public GameObject JumPanel;
    public GameObject rewarded_jump_button;
    private GameObject GameManager;
    GameObject[] police_enemy;
    public GSSInAppPurchases gssInApp;
    void OnEnable()
    {

    }
    void OnDisable()
    {


    }
    public static bool hulkrewardedbool;
    /// <summary>
    /// The stamina refill in jump_and_destroy happens at most once per component. If the robot is
    /// not transformed at jump time, this stays false and a later jump can still refill.
    /// </summary>
    public bool jump_once;
    /// <summary>
    /// Radius in world units of the sphere that jump_effect checks around this object.
    /// </summary>
    public float radius = 5;


    public RobotTransformation Rb;

    void Start () {

       
        anim = GetComponent<Animator>();
        GameManager = GameObject.Find("GameManager");
        jump_once = false;
        police_enemy = GameObject.FindGameObjectsWithTag("Enemy");
        
    }
	
	// Update is called once per frame
	void Update () {
        
     
    }
    public void jump_effect()
    {
        // OverlapSphere returns every collider touching the sphere. An enemy is affected only if
        // its HealthManager sits on the same GameObject as that collider and the object is tagged
        // "Enemy".
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
        foreach(Collider nearbyObject in colliders)
        {
            HealthManager hm = nearbyObject.GetComponent<HealthManager>();
            if(hm != null && nearbyObject.tag =="Enemy")
            {
                hm.currentHealth = 0;
                
            }
        }


    }

    


    public void jump_and_destroy()
    {
        // Time must run first: both coroutines started here wait in scaled time and would never
        // finish at timeScale 0.
        Time.timeScale = 1;
        

        anim.SetBool("destroy_jump", true);
        // Turns the "destroy_jump" bool back off after 2 seconds.
        StartCoroutine(jump_and_destroy_false());

        JumPanel.SetActive(false);
        rewarded_jump_button.SetActive(false);
        GameManager.GetComponent<GameSetup>().ShowUI();
        StartCoroutine(Camera_shake_on());

        // On levels 1 and 2 a level-specific event is sent in addition to the general one below,
        // so each jump there reports two events.
        if (LevelSelection.LevelSelect == 1)
        {
            GameAnalytics.NewDesignEvent("RewardedVideo:GamePlayScreen:JumpLevel1:VideoCompleted");
        }

        if (LevelSelection.LevelSelect == 2)
        {
            GameAnalytics.NewDesignEvent("RewardedVideo:GamePlayScreen:JumpLevel2:VideoCompleted");
        }

        GameAnalytics.NewDesignEvent("RewardedVideo:GamePlayScreen:Jump:VideoCompleted");

        if(jump_once == false)
        {
            if (RobotTransformation.isTransformed)
            {
                Rb.StaminaBar.fillAmount = 1;
                jump_once = true;
            }
        }
       
    }

    IEnumerator Collider_off()
    {
        yield return new WaitForSeconds(2.5f);
        GameObject.Find("collider_to_destroy_Enemy").GetComponent<CapsuleCollider>().enabled =false;
    }

    /// <summary>
    /// Enables the CameraShake on "Pivot" with a 1-second duration after 2.5 seconds. It disables
    /// the shake 2 seconds later, so the whole sequence spans 4.5 seconds of scaled time.
    /// </summary>
    IEnumerator Camera_shake_on()
    {
        yield return new WaitForSeconds(2.5f);
        
        GameObject.Find("Pivot").GetComponent<CameraShake>().enabled = true;
        GameObject.Find("Pivot").GetComponent<CameraShake>().shakeDuration = 1f;

        yield return new WaitForSeconds(2.0f);

        GameObject.Find("Pivot").GetComponent<CameraShake>().enabled = false;
        GameObject.Find("Pivot").GetComponent<CameraShake>().shakeDuration = 1f;


    }

    IEnumerator jump_and_destroy_false()
    {
        yield return new WaitForSeconds(2.0f);
        anim.SetBool("destroy_jump", false);
    }

    /// <summary>
    /// On levels other than 1, and on level 1 once unlocked, the jump runs immediately. The
    /// analytics events below are sent on both branches.
    /// </summary>
    public void jump_panel_true()
    {
        if(LevelSelection.LevelSelect ==1)
        {
            if(PlayerPrefs.GetInt("UnlockJump") == 0)
            {
                Time.timeScale = 0;
                JumPanel.SetActive(true);
                GameManager.GetComponent<GameSetup>().ClearUI();
            }
            else
            {
                jump_and_destroy();
            }
        }
        else
        {
            jump_and_destroy();
        }

        GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:Jump_btn_clicked");

        if (LevelSelection.LevelSelect == 1)
        {
            GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:Jump_btn_clicked_Level1:WatchVideoPanelOpened");
        }

        if (LevelSelection.LevelSelect == 2)
        {
            GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:Jump_btn_clicked_Level2:WatchVideoPanelOpened");
        }
    }

    /// <summary>
    /// Closes the unlock panel without jumping and resumes play.
    /// </summary>
    public void jump_panel_false()
    {
        Time.timeScale = 1;
        JumPanel.SetActive(false);
        GameManager.GetComponent<GameSetup>().ShowUI();
    }
    public void ShowJumpRewardedVideo()
    {
        ConsoliGSSUtills.showRewardedVideo();
    }

    public void UnlockJumpButtonPressed()
    {
        Debug.Log("UnlockJumpButtonPressed");
        // SKU index 5 is the jump unlock that PurchaseSuccessful checks for.
        handlerIAPItem(gssInApp.SKUS[5].ID);
        GameAnalytics.NewDesignEvent("Inapp:GamePlayScreen:Jump_btnClicked");
    }
    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// Each matching SKU (indices 0, 1, 3 and 5) only produces a log line, and no game state
    /// changes.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        if (gssInApp.SKUS[0].ID.Equals(Id))
        {
           
            Debug.Log("######################## Remove Ads InApp Canceled ###########################");
        }

        if (gssInApp.SKUS[1].ID.Equals(Id))
        {
           
            Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
        }

        if (gssInApp.SKUS[3].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock hulk InApp Canceled ###########################");
        }

        if (gssInApp.SKUS[5].ID.Equals(Id))
        {
            Debug.Log("######################## Unlock jump to destroy InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(gssInApp.SKUS[5].ID))
        {
            // Stores the unlock before jumping, so later jump_panel_true calls skip the panel.
            PlayerPrefs.SetInt("UnlockJump", 1);
            jump_and_destroy();
        }
    }



}
