/*
 * Switches off the "healthlight"-tagged objects, either after a rewarded video or after buying SKU
 * 6. Laser_panel_True pauses and shows the offer panel unless the "DisableLaser" PlayerPrefs flag
 * is set, in which case the lights go off at once. LaserLightOff resumes time, deactivates the
 * cached lights, hides the button and panel, restores the HUD and refills stamina when
 * transformed.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class LaserRewardedVideo : MonoBehaviour ,IGSSInAppPurchases
{

    private GameObject[] Laser_lights;

    public GameObject Laser_light_btn;
    public GameObject LaserPanel;
    public static bool LASERRewardedVideobool;
    private GameObject GameManager;
    public GSSInAppPurchases gssInApp;
    public RobotTransformation Rb;
    void OnEnable()
    {

    }
    void OnDisable()
    {


    }
    // Use this for initialization
    void Start () {
        GameManager = GameObject.Find("GameManager");
        // FindGameObjectsWithTag returns only active objects, so lights that are inactive when
        // Start runs are never switched off here.
        Laser_lights = GameObject.FindGameObjectsWithTag("healthlight");
    }
	
	// Update is called once per frame
	void Update () {
   }

    public void LaserLightOff()
    {
        Time.timeScale = 1;
        for (int i=0;i<Laser_lights.Length;i++)
        {
            Laser_lights[i].SetActive(false);
        }
        Laser_light_btn.SetActive(false);
        LaserPanel.SetActive(false);
        GameManager.GetComponent<GameSetup>().ShowUI();
        if (RobotTransformation.isTransformed)
        {
            Rb.StaminaBar.fillAmount = 1;
        }

        GameAnalytics.NewDesignEvent("RewardedVideo:GamePlayScreen:DisableLaserLight:VideoCompleted");
    }

    public void Laser_panel_True()
    {
        // The pause comes first; on the purchased path LaserLightOff resumes time immediately.
        Time.timeScale = 0;
        if(PlayerPrefs.GetInt("DisableLaser") == 0)
        {
            LaserPanel.SetActive(true);
            GameManager.GetComponent<GameSetup>().ClearUI();
        }
        else
        {
            LaserLightOff();
        }
       
    }
    /// <summary>
    /// Backing out of the panel leaves the lights on and shows the laser button again.
    /// </summary>
    public void laser_panel_false()
    {
        Time.timeScale = 1;
        LaserPanel.SetActive(false);
        Laser_light_btn.SetActive(true);
        GameManager.GetComponent<GameSetup>().ShowUI();
    }

    public void DisableLaserButtonPressed()
    {
        Debug.Log("DisableLaserButtonPressed");
        handlerIAPItem(gssInApp.SKUS[6].ID);
        GameAnalytics.NewDesignEvent("Inapp:GamePlayScreen:Disable_laserLight_btnClicked");
    }

    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// Failures for SKU indices 0, 1 and 6 are only logged, and the panel stays open and paused.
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

        if (gssInApp.SKUS[6].ID.Equals(Id))
        {
            Debug.Log("######################## Disable Laser light InApp Canceled ###########################");
        }
    }

    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(gssInApp.SKUS[6].ID))
        {
            // The flag persists the purchase so later Laser_panel_True calls skip the panel.
            PlayerPrefs.SetInt("DisableLaser", 1);
            LaserLightOff();
        }
    }
}
