/*
 * Holds health for either the player or an enemy, as chosen by behaviour, and turns health at or
 * below zero into a one-time death in Update. Other scripts lower currentHealth directly or
 * through ApplyDamage, whose optional source picks the death animation. An enemy death counts a
 * target for GamePlay, pays 50 cash, and strips the enemy's AI, physics and colliders. A player
 * death calls GameSetup.GameOver, and Revive undoes it. Trigger contacts handle laser light
 * damage, bullets and slow-motion zones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Consolidc;
using UnityEngine.Purchasing;

public class HealthManager : MonoBehaviour {
    public float currentHealth;
    public float maxHealth = 100;
    public float lightcurrentHealth;
    public float lightmaxHealth = 100;
    public Image healthProgress;
    AudioSource audioSource;
    public AudioClip deathSound;
    public bool playerDead;
    GameObject GameManager;
    string hitSource;

    int totalDamage;
    int currentDamage;

    public int levelNo;

    public GameObject LaserLightPanel, LaserLight_btn;
    
    
    public static bool laserOnce;
    public enum BehaviourAction
    {
        player,
        enemy
    }
    public BehaviourAction behaviour;

    int resetCount;
    Animator anim;
    public GameObject[] disableObjects;
    public GameObject[] enableObjects;

    /// <summary>
    /// Each instance assigns itself to hm in Start, so hm refers to the last one started.
    /// </summary>
    public static HealthManager hm;

    GameObject police_enemy;
    GameObject player;
    Vector3 player_enemy_distance;

    // Use this for initialization
    void Start () {
        playerDead = false;

        // A body first shown mid-level (the robot) keeps the health handed to it.
        if (currentHealth == 0) currentHealth = maxHealth;
        lightcurrentHealth = lightmaxHealth;
        GameManager = GameObject.Find("GameManager");

        anim = GetComponent<Animator>();

        if (GetComponent<AudioSource>())
            audioSource = GetComponent<AudioSource>();

        levelNo = LevelSelection.LevelSelect;

        hm = this;
        police_enemy = GameObject.FindGameObjectWithTag("Enemy");
        player = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {

        if (healthProgress)
            healthProgress.fillAmount = (currentHealth) / 100;

        // playerDead is set for enemies as well and limits this block to one run per death.
        if (currentHealth <= 0 && !playerDead)
        {
            if (audioSource)
                audioSource.PlayOneShot(deathSound);
            playerDead = true;
            anim.SetTrigger("dead");

            // hitSource holds the last ApplyDamage source, and a direct write to currentHealth
            // leaves the previous value. Foot or hand gives death mode 1, or 2 while transformed.
            // Any other value gives 2.
            if (hitSource == "foot" || hitSource == "hand")
            {
                if (RobotTransformation.isTransformed)
                {
                    anim.SetInteger("deathMode", 2);
                }
                else
                {
                    anim.SetInteger("deathMode", 1);
                }
            }
            else
            {
                anim.SetInteger("deathMode", 2);
            }

            if (behaviour == BehaviourAction.enemy)
            {
                // enableObjects are turned on only for a webShot kill, while disableObjects are
                // turned off on every enemy death.
                if (hitSource == "webShot" && enableObjects != null)
                {
                    foreach (GameObject obj in enableObjects)
                    {
                        obj.SetActive(true);
                    }
                }

                // Each enemy death adds one to GamePlay.targetCount and 50 to the saved CashPref
                // total.
                GamePlay.targetCount++;
                PlayerPrefs.SetInt("CashPref", PlayerPrefs.GetInt("CashPref") + 50);
                GetComponent<EnemyAI>().enabled = false;
                GetComponent<NavMeshMovement>().enabled = false;
                GetComponent<Rigidbody>().isKinematic = true;
                GetComponent<bl_MiniMapItem>().DestroyItem(true);
                Destroy(GetComponent<ThirdPersonCharacter>());
                Destroy(GetComponent<CapsuleCollider>());
                Destroy(GetComponent<UnityEngine.AI.NavMeshAgent>());
                SphereCollider[] spheres = GetComponentsInChildren<SphereCollider>();
                foreach (SphereCollider sphereCollider in spheres)
                {
                    sphereCollider.enabled = false;
                }
                // Untagging the body removes it from later Enemy tag searches, so UpdateEnemies is
                // called only while another Enemy-tagged object remains.
                gameObject.tag = "Untagged";

                if (GameObject.FindGameObjectWithTag("Enemy") != null)
                {
                    GameObject.Find("GameManager").GetComponent<FightingSystem>().UpdateEnemies();
                }

                if (disableObjects != null)
                {
                    foreach (GameObject obj in disableObjects)
                    {
                        obj.SetActive(false);
                    }
                }
            }
            else if (behaviour == BehaviourAction.player)
            {
                Debug.Log("PlayerDeadCllaed");
                anim.SetTrigger("dead");
                GameManager.GetComponent<GameSetup>().GameOver(2f);
            }
        }
        
    }

    public void ApplyDamage(float hitDamage)
    {
        currentHealth -= hitDamage;
        hitSource = "NotAvaliable";
    }

    public void ApplyDamage(float hitDamage,string source)
    {
        currentHealth -= hitDamage;
        hitSource = source;
    }

    public void Revive()
    {
        // Health is reset to a fixed 100 and playerDead is cleared, so a later death is detected
        // again.
        currentHealth = 100;
        playerDead = false;
        anim.SetTrigger("revive");
        GameSetup.gameOver = false;
        GameSetup.adShow = true;
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("healthlight"))
        {
            
            if (behaviour == BehaviourAction.player)
            {
              
                    // Each laser contact costs the player 10 health. The first contact across all
                    // instances, tracked by the static laserOnce, pauses the game and opens the
                    // laser panel instead of shaking the camera.
                    currentHealth = currentHealth - 10;

                if (!laserOnce)
                {
                    Time.timeScale = 0;
                    
                    LaserLightPanel.SetActive(true);
                    laserOnce = true;

                    GameManager.GetComponent<GameSetup>().ClearUI();
                    GameObject.Find("Pivot").GetComponent<CameraShake>().enabled = false;
                }
                else
                    GameObject.Find("Pivot").GetComponent<CameraShake>().enabled = true;
                anim.SetBool("hit_react", true);
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:GamePlayScreen:Health_Rewarded_Panel:PanelOpened", 0f);
                 // The coroutine waits two seconds of scaled time, so while the panel holds
                 // timeScale at 0, the shake reset and the hit_react clear wait until play
                 // resumes.
                 StartCoroutine(Camera_shake_off());

               
            }
           

        }
        else if (other.gameObject.tag == "Bullet")
        {
            if (behaviour == BehaviourAction.enemy)
            {
                // A Bullet trigger kills an enemy outright; the player ignores it here.
                currentHealth = 0;
            }
        }
        else if (other.gameObject.CompareTag("slowMotion"))
        {
            if (behaviour == BehaviourAction.player)
            {
                Time.timeScale = 0.2f;
                // Scaling fixedDeltaTime with timeScale keeps physics stepping about 50 times per
                // real second, so slow motion stays smooth: 0.02 × 0.2 gives 0.004.
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                print("The enter time scale is " + Time.timeScale);
            }
        }
    }
    /// <summary>
    /// The player leaving a slowMotion zone resets the time scale to 1.
    /// </summary>
    public void OnTriggerExit(Collider other)
    {
        if (behaviour != BehaviourAction.player || !other.gameObject.CompareTag("slowMotion"))
            return;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f ;
        print("The exit time scale is "+Time.timeScale);
    }

    IEnumerator Camera_shake_off()
    {
        yield return new WaitForSeconds(2);
        GameObject.Find("Pivot").GetComponent<CameraShake>().enabled = false;
        // shakeDuration is set back to 1 for the next hit.
        GameObject.Find("Pivot").GetComponent<CameraShake>().shakeDuration = 1f;
        anim.SetBool("hit_react", false);
    }
}
