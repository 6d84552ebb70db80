/*
 * Controls the grenade button and its locked panel. Start picks which button is shown and the
 * panel message from the selected level. The panel methods pause and resume the game and hide or
 * restore the GameSetup UI. gernadeAnim_true starts the throw animation with root motion and a
 * timed coroutine to end it, and throwgrenade calls TG's throwgrenade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GernadeAttack : MonoBehaviour {
    private GameObject GameManager;
    public GameObject gernadePanel, gernade_btn_lvl1, gernade_video_button;
    Animator anim;
    public ThrowGrenade TG;
    public float grenadeThrowDuration;
    public Text GrenadePanelText;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        GameManager = GameObject.Find("GameManager");

        // Levels 1 and 2 show gernade_btn_lvl1 and every other level shows the video button; only
        // those two levels set a panel message.
        if(LevelSelection.LevelSelect == 1 || LevelSelection.LevelSelect == 2)
        {
            gernade_btn_lvl1.SetActive(true);
        }
        else
        {
            gernade_video_button.SetActive(true);
        }

        if (LevelSelection.LevelSelect == 1)
        {
            GrenadePanelText.text = "Play next levels to unlock Grenade";
        }

        if (LevelSelection.LevelSelect == 2)
        {
            GrenadePanelText.text = "Play level 3 to unlock Grenade";
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

   public void GernadeAttacklevel3()
    {
        // A timeScale of 0 pauses the game while the panel is open; GernadeAttacklevel3backBtn
        // sets it back to 1.
        Time.timeScale = 0f;
        gernadePanel.SetActive(true);
        GameManager.GetComponent<GameSetup>().ClearUI();

        if (LevelSelection.LevelSelect == 1)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:GernadePanelLevel1:PanelOpened", 0f);
        }

        if (LevelSelection.LevelSelect == 2)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:GernadePanelLevel2:PanelOpened", 0f);
        }


        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:GernadePanel:PanelOpened", 0f);
    }

   public void GernadeAttacklevel3backBtn()
    {
        Time.timeScale = 1f;
        gernadePanel.SetActive(false);
        GameManager.GetComponent<GameSetup>().ShowUI();
    }

    public void gernadeAnim_true()
    {
        anim.SetBool("gernade_throw", true);
        anim.applyRootMotion = true;
        // The coroutine turns root motion off and clears the throw bool after grenadeThrowDuration.
        StartCoroutine(gernadeAnim_false());
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:Granade_btn_clicked:Granade_Used", 0f);
    }

    public IEnumerator gernadeAnim_false()
    {
        // WaitForSeconds runs on scaled time, so if timeScale is 0 the animation flags stay set
        // until play resumes.
        yield return new WaitForSeconds(grenadeThrowDuration);
        anim.applyRootMotion = false;
        anim.SetBool("gernade_throw", false);
    }

    public void throwgrenade ()
    {
        TG.throwgrenade();
        Debug.Log("Animation is played");
    }
}
