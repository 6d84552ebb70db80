/*
 * Types a level's story text into a UI Text one letter at a time, playing a sound per letter, then
 * hides its own GameObject. Start picks the text from the loaded scene's name, and
 * StartMissionMessage starts MissionCorutine. That coroutine calls missionOne for each letter
 * until missionOne sets isMissionTyping, after which Update starts DeActiveGameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextTyping : MonoBehaviour {

	public Text StoryBoard;
	public bool isMissionTyping;
	public AudioClip clip;
	public AudioSource audioSource;

	public string StoryText = string.Empty;
	private int letterIndex = 0;

	void Start() 
	{
		// Takes the number after the first five characters of the scene name. For example,
		// "Scene12" gives "12", which matches no case, so the Inspector text is kept. A shorter
		// name or a non-numeric tail makes this throw.
		int levelNumber = System.Convert.ToInt32(Application.loadedLevelName.Substring(5));
		if (levelNumber == 1) 
		{
			StoryText = "Cop: Where is MR. RB \nPrisoner: He is in the city club, catch him if u can.";
		}
		if(levelNumber == 2)
		{
			StoryText = "Cop: Mr. RB finally you are busted.";  
		}

		if (levelNumber == 6) 
		{
			StoryText = "Cop: Your brother is involved in drug dealing? \nRB: yes.\nCop: where he is?\nRB: you can find him on country side sea port.\n";  
		}
		if(levelNumber == 9)
		{
			StoryText = "Mr. RB's brother is arrested";   
		}

		if (levelNumber == 16) 
		{
			StoryText = "Cop: Who is involved in explosives smuggling.\nRB: Dr. jay\nCOP: where we can find him\nRB: Main city buliding";
		}
		if(levelNumber == 17)
		{
			StoryText = "Explosives smuggling accused person is arrested";
		}

		StartMissionMessage(0.1f,StoryText);
	}

	void Update()
	{
		if (isMissionTyping) 
		{
			// Starts a new delayed deactivation every frame once typing ends; the first to finish
			// hides the object about a second later.
			StartCoroutine(DeActiveGameObject(1f));
		}
	}

	public void StartMissionMessage(float showtime,string str)
	{
		// Stops an earlier typing loop and any pending deactivation before typing restarts.
		StopAllCoroutines();
		StoryBoard.gameObject.SetActive(true);
		isMissionTyping = false;
		StartCoroutine (MissionCorutine (showtime,str));
	}
	
	/// <summary>
	/// Each run waits t scaled seconds, so typing halts while timeScale is 0, then types one letter
	/// and starts a new copy of itself. With t = 0.1, a 50-letter text takes about 5 seconds.
	/// </summary>
	IEnumerator MissionCorutine(float t,string str)
	{
		if(!isMissionTyping)
		{
			yield return new WaitForSeconds(t);
			
			audioSource.PlayOneShot(clip);
			
			missionOne(str);
			StartCoroutine (MissionCorutine(t,str));
		}
	}

	public void missionOne(string st) 
	{
		if (letterIndex < st.Length)
		{
			// Indexes StoryText and not st, so the two must be the same string. letterIndex is
			// never reset, so typing a second message continues from the old position.
			StoryBoard.text = StoryBoard.text + StoryText[letterIndex];
			letterIndex += 1;
		}
		else 
		{
			isMissionTyping = true;
			Invoke("DeActiveUIlable",2.0f);
		}
	}

	IEnumerator DeActiveGameObject(float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		this.gameObject.SetActive(false);
	}

	public void Skip()
	{
		this.gameObject.SetActive(false);
	}

	private void DeActiveUIlable()
	{
	}
}
