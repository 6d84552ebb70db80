/*
 * Runs a tutorial as numbered steps, where each ObjectsState lists the objects to switch on and
 * off when its step is reached. Other scripts raise the static progressCount; RobotTransformation
 * does so after a transformation. Update notices the change, and two seconds later ActivateObjects
 * applies entry progressCount - 1 and sets canCheckStatus again.
 */
using UnityEngine;

[System.Serializable]		
public class ObjectsState
{
	public GameObject[] activeObjects;
	public GameObject[] deActiveObjects; 
}

public class Tutorial : MonoBehaviour {

	[SerializeField]	
	public ObjectsState[] objectsClass;

	public static int progressCount;	//Tracks how many things we have completed

	private int lastProgressCount;		

	private int maxProgressCount;

	public static bool isTutorialMode;

	public static bool canCheckStatus;

	public GameObject Enviornment;
	// Use this for initialization
	void Awake()
	{

	}

	void Start ()
	{
		isTutorialMode = true;
		canCheckStatus = true;
		progressCount = 0;
		lastProgressCount = progressCount;
		maxProgressCount = objectsClass.Length;
		if(GameObject.Find("BackgroundMusic"))
		{
			Destroy(GameObject.Find("BackgroundMusic"));
		}

		if(Enviornment)
		{
			Instantiate(Enviornment, new Vector3(0,0,0), Quaternion.identity);
		}
	}
	
	void Update ()
	{
		// Stores FirstPlay as 1 once every step is done, and again on each frame while the count
		// stays there.
		if(progressCount == maxProgressCount)
		{
			PlayerPrefs.SetInt("FirstPlay",1);
		}

		if(lastProgressCount != progressCount)
		{
			lastProgressCount = progressCount;
			// With 4 entries, counts 1 to 4 apply entries 0 to 3, and a count of 5 pauses the game
			// instead.
			if(progressCount != maxProgressCount+1)
			{
				Invoke("ActivateObjects",2.0f);
			}
			else
			{
				Time.timeScale = 0;
			}
		}
	}

	private void ActivateObjects()
	{
		int count;

		// Only the entry at progressCount - 1 is applied; earlier entries are passed over, not
		// applied again.
		for(count = progressCount - 1;count >= 0;count--)
		{
			if(count == (progressCount - 1))
			{
				ObjectsState myState = objectsClass[count];
				GameObject[] activeList = myState.activeObjects;
				GameObject[] deActiveList = myState.deActiveObjects;
				foreach(GameObject x in activeList)
				{
					x.SetActive(true);
				}
				foreach(GameObject x in deActiveList)
				{
					x.SetActive(false);
				}
			}
		}
		canCheckStatus = true;
	}

	public void SceneChange(int SceneNo)
	{
		isTutorialMode = false;
		Application.LoadLevel (SceneNo);
	}
}
