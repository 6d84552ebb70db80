/*
 * Drives a privacy-policy UI in three steps: the button reveals a link, the link hides the button
 * and link and opens the panel while raising the static isPanelActive flag, and closing restores
 * the button and hides the panel. The flag is cleared only two seconds after closing, through the
 * PanelFlag coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyHandler : MonoBehaviour
{
    public GameObject _privacyPolicyButton;
    public GameObject _privacyPolicyLink;
    public GameObject _privacyPolicyPanel;
    public GameObject _privacyPolicyCloseButton;

    public static bool isPanelActive = false;

    void Start()
    {

    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {

        }
    }

    public void PrivacyPolicyButtonHandler()
    {
        EnablePrivacyLink(true);
    }

    public void PrivacyPolicyLinkHandler()
    {
        EnablePrivacyLink(false);
        EnablePrivacyButton(false);
        // Cancels a pending PanelFlag from an earlier close, so reopening within two seconds does
        // not get the flag cleared while the panel is showing.
        StopAllCoroutines();
        isPanelActive = true;
        EnablePrivacyPanel(true);
    }

    public void PrivacyPolicyCloseButtonHandler()
    {
        EnablePrivacyButton(true);
        StartCoroutine(PanelFlag(2f));
        EnablePrivacyPanel(false);
    }

    IEnumerator PanelFlag(float time)
    {
        yield return new WaitForSeconds(time);
        isPanelActive = false;
    }

    private void EnablePrivacyLink(bool status) {
        _privacyPolicyLink.SetActive(status);
    }

    private void EnablePrivacyButton(bool status) {
        _privacyPolicyButton.SetActive(status);
    }

    private void EnablePrivacyPanel(bool status) {
        _privacyPolicyPanel.SetActive(status);
    }
}
