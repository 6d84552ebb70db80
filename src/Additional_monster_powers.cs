/*
 * Pauses play behind an extra panel: the open method sets timeScale to 0, shows the panel and
 * hides the game UI, and the back method reverses all three.
 */
using UnityEngine;

public class Additional_monster_powers : MonoBehaviour {
	public GameObject AdditionalMonsterPowerPanel;
	private GameObject GameManager;

	// Use this for initialization
	void Start () {
		// Both panel methods use this reference, so they must not be called before Start has run.
		GameManager = GameObject.Find ("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Monster_panel_open_level1_2()
	{
		Time.timeScale = 0;
		AdditionalMonsterPowerPanel.SetActive(true);
		GameManager.GetComponent<GameSetup>().ClearUI();
	}
	public void Monster_panel_open_level1_2_back()
	{
		Time.timeScale = 1;
		AdditionalMonsterPowerPanel.SetActive(false);
		GameManager.GetComponent<GameSetup>().ShowUI();
	}
}
