/*
 * Keeps one persistent object that, each time it is enabled, works out how long it has been since
 * the time stored under DAILY_BONUS_LAST_TIME, and exposes it through the static instance. With no
 * stored time the difference is measured from now, so it is about zero.
 */
using UnityEngine;
using System;

public class TimeManagement : MonoBehaviour {

	[HideInInspector]
	public static string DAILY_BONUS_LAST_TIME = "DAILY_BONUS_LAST_TIME_";
	[HideInInspector]
	public static string DAILY_BONUS_NUMBER = "DAILY_BONUS_NUMBER_";
	[HideInInspector]
	public static string DONT_SHOW_AGAIN = "DONT_SHOW_AGAIN_";
	[HideInInspector]
	public TimeSpan bonusTimeDifference;
	
	public static TimeManagement instance;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void OnEnable()
	{
		instance = this;
		GetTheTimeDifference();
	}
	
	public void GetTheTimeDifference()
	{
		// take time, when game was closed by user
		string _previousTime = PlayerPrefs.HasKey(DAILY_BONUS_LAST_TIME) ? PlayerPrefs.GetString(DAILY_BONUS_LAST_TIME) : DateTime.Now.ToBinary().ToString();
		// The stored string must be a DateTime.ToBinary value written as text, or Convert.ToInt64
		// throws.
		long _lastDateBinary = Convert.ToInt64(_previousTime);
		DateTime _lastTime = DateTime.FromBinary(_lastDateBinary);
		
		// time, when player opened the game again
		bonusTimeDifference = DateTime.Now.Subtract(_lastTime);
		
	}
	
	
	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt(DONT_SHOW_AGAIN, 1);
	}
}
