/*
 * Handles the player's knife. Touching a "knife"-tagged trigger or pressing a button shows the
 * knife and its attack button, and the button path also swaps the gun out. Start picks which knife
 * video button is visible from LevelSelection.LevelSelect. Each panel opener pauses with timeScale
 * 0 and GameSetup.ClearUI, and its back method undoes that with timeScale 1 and ShowUI.
 * knifeAttackAnim raises the "knife_Attack" animator bool for 1 second. DisableKnifeFunc puts the
 * knife away after 45 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;
using GameAnalyticsSDK;

public class KnifeAttack : MonoBehaviour
{
    public GameObject knife_collect_panel;
    public GameObject knifeAttackBtn;
    public GameObject knife;
    public GameObject gun;
    public GameObject knife_collect_btnClick_panel;


    public  GameObject knifeVideoButtonlvl1 ;
    public GameObject knifeVideoButton;


    public GameObject knifePanelforLevel1;


    public GameObject firing_btn;
    public GameObject gun_btn;
    private GameObject Knife;
    private GameObject GameManager;
    public static bool KnifeAttckbool;
    public static bool KnifeVideoBool;
    public static bool knifebuttonbool;

    Animator anim;
    public bool animbool;

    public bool panel_open_once_bool;

	void Start ()
    {
        GameManager = GameObject.Find("GameManager");
        anim = GetComponent<Animator>();
        animbool = false;
        panel_open_once_bool = false;

        knifebuttonbool = false;

        // Level 1 shows only the level-1 button and levels 2 and above show only the other one. A
        // LevelSelect of 0 or less shows neither.
        if(LevelSelection.LevelSelect == 1)
        {
           knifeVideoButtonlvl1.SetActive(true);
        }
        else
        {
            knifeVideoButtonlvl1.SetActive(false);
        }

        if (LevelSelection.LevelSelect > 1)
        {
            knifeVideoButton.SetActive(true);

        }
        else
        {
            knifeVideoButton.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
       
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "knife")
        {
            // Remembers the touched pickup so CollectedKnife destroys that exact object.
            Knife = other.gameObject;
            CollectedKnife();
            
        }
    }

    /// <summary>
    /// Waits 1 second of scaled time before pausing and showing the collect panel.
    /// </summary>
    public IEnumerator Knife_panel_delay()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0;
        knife_collect_panel.SetActive(true);
        GameManager.GetComponent<GameSetup>().ClearUI();
    }

    public void CollectedKnife()
    {
        Time.timeScale = 1;
        // Unity treats a null or already destroyed Object as false. When no pickup was touched, or
        // the last one is gone, the first "knife"-tagged object found is used instead.
        if (!Knife)
            Knife = GameObject.FindGameObjectWithTag("knife");
        Destroy(Knife);
        knifeAttackBtn.SetActive(true);
        knife.SetActive(true);


        GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:Collect_Knife");
    }

    /// <summary>
    /// Equips the knife without touching any pickup. It hides the gun and firing button and makes
    /// sure gun_btn is visible.
    /// </summary>
    public void ButtonFunction_CollectedKnife()
    {
        Time.timeScale = 1;
            knifeVideoButton.SetActive(false);
       
        knifeAttackBtn.SetActive(true);
        knife.SetActive(true);

        if(gun.activeSelf)
        {
            gun.SetActive(false);
        }
        
        if(firing_btn.activeSelf)
        {
            firing_btn.SetActive(false);
        }

        if(!gun_btn.activeSelf)
        {
            gun_btn.SetActive(true);
        }

        GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:Use_Knife");
    }

    public void playLevel2tounlockKnife()
    {
        Time.timeScale = 0;
        GameManager.GetComponent<GameSetup>().ClearUI();
        knifePanelforLevel1.SetActive(true);
        GameAnalytics.NewDesignEvent("UINavigation:KnifePanelLevel1:PanelOpened");
    }

    public void playLevel2tounlockKnife_backBtn()
    {
        Time.timeScale = 1;
        GameManager.GetComponent<GameSetup>().ShowUI();
        knifePanelforLevel1.SetActive(false);
    }
    /// <summary>
    /// The 45 seconds are scaled time, so any pauses in between lengthen it. Afterwards the knife,
    /// its button and the attack animation are turned off and the video button is shown again.
    /// </summary>
    public IEnumerator DisableKnifeFunc()
    {
        yield return new WaitForSeconds(45f);
        Time.timeScale = 1;
        knife_collect_panel.SetActive(false);
        knifeAttackBtn.SetActive(false);
        knife.SetActive(false);
        anim.SetBool("knife_Attack", false);
            knifeVideoButton.SetActive(true);
        if(!knifeVideoButton.activeSelf)
        {
            knifeVideoButton.SetActive(true);
        }

    }

    public void CollectedKnifePanelBack()
    {
        Time.timeScale = 1;
        knife_collect_panel.SetActive(false);
        GameManager.GetComponent<GameSetup>().ShowUI();
    }
    public void knifeAttackAnim()
    {
        anim.SetBool("knife_Attack", true);
        StartCoroutine(knifeAttackAnimFalse());
    }

    /// <summary>
    /// Resets the attack bool after 1 second of scaled time; overlapping attacks each start their
    /// own reset.
    /// </summary>
    public IEnumerator knifeAttackAnimFalse()
    {
        yield return new WaitForSeconds(1.0f);
        anim.SetBool("knife_Attack", false);
    }

    /// <summary>
    /// Pauses and opens the panel shown when the knife button is clicked; knife_panel_btn_back
    /// reverses it.
    /// </summary>
    public void knife_panel_btn()
    {
        Time.timeScale = 0;
        knife_collect_btnClick_panel.SetActive(true);
        GameManager.GetComponent<GameSetup>().ClearUI();
    }

    public void knife_panel_btn_back()
    {
        Time.timeScale = 1;
        knife_collect_btnClick_panel.SetActive(false);
        GameManager.GetComponent<GameSetup>().ShowUI();
    }
}
