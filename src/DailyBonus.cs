/*
 * Shows a daily reward panel one second after this object is enabled and lets the player claim one
 * bonus per day in sequence. StartTheProcess reads saved PlayerPrefs keys and the elapsed time
 * from TimeManagement.instance. From these it opens the panel at the stored index, restarts from
 * index 0, or does nothing. ArrangeCurrentBonus unlocks and brightens only the current entry.
 * GiveBonus pays out an entry, stores the claim time and next index, and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class DailyBonus : MonoBehaviour {

    public GameObject dailyBonusUIObject;

    [SerializeField]
    public Bonus[] dailyBonuses;
    int currentBonus;

    void OnEnable()
    {
        StartCoroutine(StartTheProcess());
    }

    IEnumerator StartTheProcess()
    {
        yield return new WaitForSeconds(1f);

        PrepareAllBonuses();

        // A missing key reads as 1, so a first run shows the panel; GiveBonus writes 0, which
        // skips every check below for as long as the value stays 0.
        if (PlayerPrefs.GetInt(TimeManagement.DONT_SHOW_AGAIN, 1) == 1)
        {
            if (PlayerPrefs.HasKey(TimeManagement.DAILY_BONUS_LAST_TIME))
            {
                // Days is the whole-day part of the span, so this branch means exactly one full
                // day has passed: 30 hours gives 1 and reopens the saved index, 50 hours gives 2
                // and resets, and under 24 hours shows nothing.
                if (TimeManagement.instance.bonusTimeDifference.Days > 0 && TimeManagement.instance.bonusTimeDifference.Days < 2)
                {
                    SetupBonus(PlayerPrefs.GetInt(TimeManagement.DAILY_BONUS_NUMBER, 0));
                }
                else if (TimeManagement.instance.bonusTimeDifference.Days > 1)
                {
                    ResetDailyBonus();
                }
            }
            else
            {
                // No stored claim time, as on a first run or after the last entry was claimed,
                // starts the sequence at index 0.
                SetupBonus(0);
            }
        }
    }

    void SetupBonus(int bonusNumber)
    {
        currentBonus = bonusNumber;
        dailyBonusUIObject.SetActive(true);
        ArrangeCurrentBonus();
    }

    void ResetDailyBonus()
    {
        PlayerPrefs.SetInt(TimeManagement.DAILY_BONUS_NUMBER, 0);
        PlayerPrefs.DeleteKey(TimeManagement.DAILY_BONUS_LAST_TIME);
        // With the time key deleted, the restarted coroutine lands in the no-key branch and opens
        // index 0 a second later, as long as DONT_SHOW_AGAIN is still 1.
        StartCoroutine(StartTheProcess());
    }

    void PrepareAllBonuses()
    {
        for (int i = 0; i < dailyBonuses.Length; i++)
        {
            // do anything here if needed
        }
    }

    void ArrangeCurrentBonus()
    {
        Color unClaimedColor = Color.black;
        unClaimedColor.a = 0.67f;

        for (int i = 0; i < dailyBonuses.Length; i++)
        {
            // Only the current entry's button can be pressed; every other entry gets a black tint
            // at 0.67 alpha.
            dailyBonuses[i].bonusButton.interactable = i == currentBonus;
            SetColor(i == currentBonus, i, i == currentBonus ? Color.white : unClaimedColor);
        }
    }

    void SetColor(bool isColor, int index, Color newColor)
    {
        dailyBonuses[index].bonusButton.GetComponent<Image>().color = newColor;

        // GetComponentsInChildren also returns the Image on the button itself, so every Image
        // under the button takes the same color.
        Image[] images = dailyBonuses[index].bonusButton.transform.GetComponentsInChildren<Image>();
        for (int i = 0; i < images.Length; i++)
        {
            images[i].color = newColor;
        }
    }

    public void GiveBonus(int bonusID)
    {
        switch (dailyBonuses[bonusID].bonusType)
        {
            case BonusType.Cash:
                PlayerPrefs.SetInt("CashPref", PlayerPrefs.GetInt("CashPref") + dailyBonuses[bonusID].bonusAmount);
                break;
        }

        dailyBonuses[bonusID].bonusButton.interactable = false;

        PlayerPrefs.SetInt(TimeManagement.DONT_SHOW_AGAIN, 0);
        // The claim time is saved as the DateTime binary form, written out as a string.
        PlayerPrefs.SetString(TimeManagement.DAILY_BONUS_LAST_TIME, System.DateTime.Now.ToBinary().ToString());
        if ((bonusID + 1) < dailyBonuses.Length)
        {
            PlayerPrefs.SetInt(TimeManagement.DAILY_BONUS_NUMBER, bonusID + 1);
        }
        else
        {
            // After the last entry, for example index 6 of 7, the time key is deleted so the next
            // run starts again from index 0.
            PlayerPrefs.DeleteKey(TimeManagement.DAILY_BONUS_LAST_TIME);
        }

        dailyBonusUIObject.SetActive(false);
    }

    public enum BonusType
    {
        Cash,
        Gold
    }

    [System.Serializable]
    public class Bonus
    {
        public BonusType bonusType;
        public int bonusAmount;
        [HideInInspector] public Text bonusAmountText;
        public Button bonusButton;
    }
}
