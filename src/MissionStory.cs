/*
 * Plays an intro story as a sequence of image pages, each with its own audio clips and matching
 * text objects. Pages 0 to 3 take their clips and texts from audioClip1..4 and text1..4. Update
 * loads the current page's arrays, shows only the current image, and starts one clip at a time,
 * guarded by nextSound. AudioDelay waits out the clip, advances audioCount and moves to the next
 * page when that page's clips are done. Finishing the last page, or pressing SkipBtn, sets
 * GameStarted, enables MainCamera and deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionStory : MonoBehaviour
{

    public AudioClip[] audioClip1;
    public AudioClip[] audioClip2;
    public AudioClip[] audioClip3;
    public AudioClip[] audioClip4;

    public GameObject[] text1;
    public GameObject[] text2;
    public GameObject[] text3;
    public GameObject[] text4;

    private GameObject[] text;

    private AudioClip[] audioClip;
    private List<AudioClip[]> audioClipArrayList;

    public GameObject[] Images;
    private AudioSource audioSource;
    public int imageCount;
    public int audioCount;

    private bool nextSound;

    public GameObject MainCamera;

    public static bool GameStarted;




    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        GameStarted = false;
        imageCount = 0;

        audioCount = 0;

        nextSound = true;

        // audioSource is only assigned when this object has an AudioSource; the playback in Update
        // relies on it.
        if (this.GetComponent<AudioSource>())
        {
            this.audioSource = this.GetComponent<AudioSource>();
        }

    }
    // Update is called once per frame
    void Update()
    {
        // Example: with 3 images, this fires when imageCount is 2 and audioCount equals
        // audioClip3's length. That state is reached because AudioDelay does not reset audioCount
        // on the last page.
        if (imageCount == Images.Length - 1 && audioClip != null && audioCount == audioClip.Length)
        {
            SkipBtn();
            Debug.Log("Complete");
        }

        Debug.Log("AudioCount" + audioCount);
        Debug.Log("Image Count" + imageCount);

        // The page arrays are rebuilt every frame from the current imageCount. Each text array
        // must be at least as long as its clip array, since text[j] is used for every clip index
        // j.
        if (imageCount == 0)
        {
            audioClip = new AudioClip[audioClip1.Length];
            text = new GameObject[text1.Length];
            for (int i = 0; i < audioClip1.Length; i++)
            {
                audioClip[i] = audioClip1[i];
            }

            for (int j = 0; j < text1.Length; j++)
            {
                text[j] = text1[j];
            }

        }
        if (Images.Length >= 2 && imageCount == 1)
        {
            Debug.Log("Image Count" + imageCount);
            audioClip = new AudioClip[audioClip2.Length];
            text = new GameObject[text2.Length];
            for (int i = 0; i < audioClip2.Length; i++)
            {
                audioClip[i] = audioClip2[i];
            }

            for (int j = 0; j < text2.Length; j++)
            {
                text[j] = text2[j];
            }
        }

        if (Images.Length >= 3 && imageCount == 2)
        {
            Debug.Log("Image Count" + imageCount);
            audioClip = new AudioClip[audioClip3.Length];
            text = new GameObject[text3.Length];
            for (int i = 0; i < audioClip3.Length; i++)
            {
                audioClip[i] = audioClip3[i];
            }

            for (int j = 0; j < text3.Length; j++)
            {
                text[j] = text3[j];
            }
        }

        if (Images.Length >= 4 && imageCount == 3)
        {
            Debug.Log("Image Count" + imageCount);
            audioClip = new AudioClip[audioClip4.Length];
            text = new GameObject[text4.Length];
            for (int i = 0; i < audioClip4.Length; i++)
            {
                audioClip[i] = audioClip4[i];
            }

            for (int j = 0; j < text4.Length; j++)
            {
                text[j] = text4[j];
            }
        }

        for (int i = 0; i < Images.Length; i++)
        {
            if (i == imageCount)
            {
                Images[i].SetActive(true);

                // The clip matching audioCount starts once and its text stays visible. Texts for
                // all other indices are hidden each frame.
                for (int j = 0; j < audioClip.Length; j++)
                {
                    if (audioCount == j && nextSound == true)
                    {
                        text[j].SetActive(true);
                        // Clearing nextSound stops the same clip from restarting on following
                        // frames until AudioDelay sets it again.
                        nextSound = false;
                        audioSource.clip = audioClip[j];
                        audioSource.PlayOneShot(audioClip[j]);
                        // The wait uses the clip's length in scaled time; Start sets timeScale to
                        // 1 for this.
                        StartCoroutine(AudioDelay(audioClip[j].length));
                    }
                    else if (audioCount != j)
                    {
                        text[j].SetActive(false);
                    }
                }
            }
            else
            {
                Images[i].SetActive(false);
            }

        }

    }


    IEnumerator AudioDelay(float time)
    {
        text[audioCount].SetActive(true);
        yield return new WaitForSeconds(time);
        audioCount++;
        nextSound = true;

        // Example: on a non-final page with 3 clips, the third finish makes audioCount 3. That
        // resets it to 0 and moves to the next image. On the final page audioCount stays at 3 for
        // the completion check in Update.
        if (audioCount == audioClip.Length && imageCount != Images.Length - 1)
        {
            audioCount = 0;
            imageCount++;
        }
    }

    /// <summary>
    /// Deactivating the GameObject stops Update and any running AudioDelay coroutine on it.
    /// </summary>
    public void SkipBtn()
    {
        GameStarted = true;
        MainCamera.SetActive(true);
        this.gameObject.SetActive(false);

    }

}
