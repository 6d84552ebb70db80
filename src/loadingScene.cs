/*
 * Chooses the level scene from the static MissionSelect and loads it in the background. Even
 * missions get "cityLevels" and odd ones "prisonLevels", so mission 3 goes to the prison scene.
 * The coroutine runs until the load completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class loadingScene : MonoBehaviour {

	AsyncOperation async = null;
	public float adLoadedtime;

	public float loadingTimePassed;
	bool startLoadingTimeCount = false;
	bool startAdTimeCount = false;

	public float loadTimeDelay = 8;
	public float adLoadTimeDelay = 3;
	bool isSceneLoading = false;

	void Start () {

		// Resets time scale so an earlier pause or slow motion does not carry into loading.
		Time.timeScale = 1f;

		StartCoroutine (LoadSceneAsync ());
		startLoadingTimeCount = true;
	}
	
	public void LoadScene(){


	}

	IEnumerator LoadSceneAsync(){

		string sceneName = string.Empty;

		if(MissionSelection.MissionSelect % 2 == 0){
			sceneName = "cityLevels";
		}else{
			sceneName = "prisonLevels";
		}


		async = SceneManager.LoadSceneAsync (sceneName);
		// With activation allowed, the new scene replaces this one as soon as it is ready. The
		// loop just yields each frame until isDone.
		async.allowSceneActivation = true;
		while(!async.isDone)
			yield return null;


	}

	IEnumerator SwitchSceneAfterSeconds(float timeDelay){

		yield return new WaitForSeconds (timeDelay);

		SwitchScene ();

	}

	public void SwitchScene(){


			// Enables activation only once a load has started, since async is null before that.
			if(async != null){
				async.allowSceneActivation = true;
			}




	}

	void Update () {



	}



}
