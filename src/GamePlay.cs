/*
 * Tracks kills through the static targetCount, which HealthManager raises on each enemy death, and
 * finishes the level once enough targets are reached. Prison levels add two steps. At maxTarget
 * the key for the selected level is shown, and at maxTarget+1 the door destination is shown. The
 * level finishes at maxTarget+2. Other level types finish as soon as targetCount reaches
 * maxTarget.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {
    
    public int maxTarget;
    [HideInInspector]
    public static int targetCount;

    public enum LevelDiscription
    {
        Prison,
        City
    }

    public LevelDiscription levelDiscription;
    

    public GameObject InstText;
    public GameObject[] destinations;
    public GameObject[] keys;
    public static bool once;
    GameObject player;
    
    void Start()
    {
        // maxTarget is the number of Enemy-tagged objects, or twice the number of EnemyCar-tagged
        // objects if there are no enemies. For example, 3 cars give 6. With neither tag present it
        // keeps its Inspector value.
        if (GameObject.FindGameObjectsWithTag("Enemy").Length != 0)
        {
            maxTarget = GameObject.FindGameObjectsWithTag("Enemy").Length;

        }
        else if(GameObject.FindGameObjectsWithTag("EnemyCar").Length != 0)
        {
            maxTarget = GameObject.FindGameObjectsWithTag("EnemyCar").Length*2;
           
        }

        // Static fields survive scene loads, so targetCount and once are reset here for each
        // level.
        targetCount = 0;
        player = GameObject.FindGameObjectWithTag("Player");
        once = false;

    }

	void Update()
    {
        if(levelDiscription == LevelDiscription.Prison)
        {
            // Both Prison branches use ==, so the key or door message is set on every frame while
            // the count sits on that exact value.
            if (targetCount == (maxTarget + 1))
            {
                for (int i = 0; i < destinations.Length; i++)
                {
                    // Each destination or key index serves levels i+1, i+6, i+11, i+16 and i+21, so
                    // levels repeat every 5; for example, level 7 uses index 1.
                    if (LevelSelection.LevelSelect == 1 + i || LevelSelection.LevelSelect == 6 + i || LevelSelection.LevelSelect == 11 + i || LevelSelection.LevelSelect == 16 + i || LevelSelection.LevelSelect == 21 + i)
                    {
                        destinations[i].SetActive(true);
                    }
                }

                InstText.GetComponent<Text>().text = "Reach to the door !";
                InstText.SetActive(true);
            }
            else if (targetCount == maxTarget)
            {
                for (int i = 0; i < destinations.Length; i++)
                {
                    if (LevelSelection.LevelSelect == 1 + i || LevelSelection.LevelSelect == 6 + i || LevelSelection.LevelSelect == 11 + i || LevelSelection.LevelSelect == 16 + i || LevelSelection.LevelSelect == 21 + i)
                    {
                        keys[i].SetActive(true);
                    }
                }
                InstText.GetComponent<Text>().text = "Find the key !";
                InstText.SetActive(true);
            }
        }
       
            if (levelDiscription == LevelDiscription.Prison)
            {
                // The once flag stops LevelFinish from being called on every frame.
                if (targetCount >= (maxTarget + 2) && !once)
                {
                    GameObject.Find("GameManager").GetComponent<GameSetup>().LevelFinish(1f);
                    Debug.Log("Mujjhe q nikala");
                    once = true;
                }
            }
            else if (targetCount >= maxTarget && !once)
            {
                GameObject.Find("GameManager").GetComponent<GameSetup>().LevelFinish(1f);
                Debug.Log("adyala jail");
                once = true;
            }
        }


    }
