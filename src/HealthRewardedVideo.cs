/*
 * Pauses play and offers a health refill when the "Player"-tagged object's health drops to 20 or
 * less. The refill comes from a rewarded video or an in-app purchase. Update polls the player's
 * HealthManager every frame and opens the panel by setting timeScale to 0 and clearing the game UI
 * through GameSetup. Health_panel_false closes the panel and sets backbool, which stops Update
 * from opening it again. PurchaseSuccessful stores a "HealthIncrease" flag in PlayerPrefs, after
 * which Health_panel_true skips the panel and refills at once. health_increase resumes time,
 * restores full health and brings the HUD back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GameAnalyticsSDK;



public class HealthRewardedVideo : MonoBehaviour ,IGSSInAppPurchases
{

    private GameObject player;
    private GameObject GameManager;
    public GameObject healthpanel;
    public GameObject health_btn;
    public static bool healthincreasebool;
    public bool backbool;
    public GSSInAppPurchases gssInApp;

    public RobotTransformation Rb;
    void Start()
    {
       
        GameManager = GameObject.Find("GameManager");
        backbool = false;
   
       

    }

    // Update is called once per frame
    void Update()
    {
        HealthManager health = GameObject.FindGameObjectWithTag("Player").GetComponent<HealthManager>();
        // Example: with currentHealth 15 and backbool still false, this runs on every frame while
        // the panel is up. Health does not change under timeScale 0, so the panel stays until
        // health_increase or Health_panel_false runs.
        if(health.currentHealth <= 20 && health.behaviour == HealthManager.BehaviourAction.player && backbool == false)
        {
            Time.timeScale = 0;                       
            healthpanel.SetActive(true);
            GameManager.GetComponent<GameSetup>().ClearUI();
            backbool = false;          
            GameObject.Find("Pivot").GetComponent<CameraShake>().enabled = false;

        }
       
       
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the 2-second delay only elapses while timeScale is
    /// above 0. Unlike Update, this path does not clear the game UI.
    /// </summary>
    public IEnumerator Health_panel_delay()
    {
        yield return new WaitForSeconds(2.0f);
        Time.timeScale =0;                       
        healthpanel.SetActive(true);
       
    }


    /// <summary>
    /// Time is resumed before anything else because every path into the panel froze it. The method
    /// also clears playerDead and tops up the stamina bar when the robot is transformed.
    /// </summary>
    public void health_increase()
    {
        Time.timeScale = 1;
        player = GameObject.FindGameObjectWithTag("Player");
        player.gameObject.GetComponent<HealthManager>().currentHealth = player.gameObject.GetComponent<HealthManager>().maxHealth;


        healthpanel.SetActive(false);
        player.gameObject.GetComponent<HealthManager>().playerDead = false;
        if (RobotTransformation.isTransformed)
        {
            Rb.StaminaBar.fillAmount = 1;
        }
        GameManager.GetComponent<GameSetup>().ShowUI();
        GameAnalytics.NewDesignEvent("RewardedVideo:GamePlayScreen:IncreaseHealth:VideoCompleted");
    }

    /// <summary>
    /// After 2 seconds of scaled time, clears the "on_feet" bool on the player's Animator.
    /// </summary>
    public IEnumerator anim_off()
    {
        yield return new WaitForSeconds(2.0f);
        player = GameObject.FindGameObjectWithTag("Player");
        player.gameObject.GetComponent<Animator>().SetBool("on_feet", false);
    }

    /// <summary>
    /// The pause is applied first. On the purchased path, health_increase sets timeScale back to 1
    /// straight away.
    /// </summary>
    public void Health_panel_true()
    {
        Time.timeScale =0;   
        if(PlayerPrefs.GetInt("HealthIncrease") == 0)
        {
            healthpanel.SetActive(true);
            GameManager.GetComponent<GameSetup>().ClearUI();
        }
        else
        {
            health_increase();
        }
       
    }

    /// <summary>
    /// Only the first call does anything. Once backbool is true, later calls are ignored and Update
    /// no longer opens the panel automatically.
    /// </summary>
    public void Health_panel_false()
    {
        if (backbool == false)
        {
            Time.timeScale =1;                       
            healthpanel.SetActive(false);
            GameManager.GetComponent<GameSetup>().ShowUI();
            backbool = true;
        }
    }

    public void HealthIncreaseButtonPressed()
    {
        Debug.Log("HealthIncreaseButtonPressed");
        // SKU index 7 is the item that this class's purchase callbacks compare against.
        handlerIAPItem(gssInApp.SKUS[7].ID);
        GameAnalytics.NewDesignEvent("Inapp:GamePlayScreen:HealthIncrease_btnClicked");
    }

    public void handlerIAPItem(string id)
    {
        // The component passes itself with the ID. Its PurchaseFailed and PurchaseSuccessful
        // methods match the IGSSInAppPurchases interface it implements.
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseFailed(string Id)
    {
        // A failed purchase only logs. The panel stays open and time stays paused.
        if (gssInApp.SKUS[7].ID.Equals(Id))
        {
            Debug.Log("######################## Disable Laser light InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(gssInApp.SKUS[7].ID))
        {
            // The flag is stored before refilling, so later Health_panel_true calls bypass the
            // panel.
            PlayerPrefs.SetInt("HealthIncrease", 1);
            health_increase();
          
        }
    }

}
