// The scene registry of the start, in build order: each scene is built from code when it loads.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("MainMenu", MainMenuScene.Build);
		Host.RegisterScene("PlayerSelection", MenuScenes.PlayerSelection);
		Host.RegisterScene("MissionSelection", MenuScenes.MissionSelection);
		Host.RegisterScene("LevelSelection", MenuScenes.LevelSelection);
		Host.RegisterScene("loadingScene", MenuScenes.Loading);
		Host.RegisterScene("prisonLevels", LevelScenes.Prison);
		Host.RegisterScene("cityLevels", LevelScenes.City);
		Host.RegisterScene("Tutorial", TutorialScenes.Tutorial);
		Host.RegisterScene("Level6", TutorialScenes.Story);
	}
}
