// Scenes 1-4 of the start: player, mission and level selection, and the loading scene.
using UnityEngine;

public static class MenuScenes
{
	public static void PlayerSelection() { }
	public static void MissionSelection() { }
	public static void LevelSelection() { }
	public static void Loading() { }
}
