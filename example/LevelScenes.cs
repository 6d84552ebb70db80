// Scenes 5 and 6 of the start: the prison and city levels.
using UnityEngine;

public static class LevelScenes
{
	public static void Prison() { }
	public static void City() { }
}
