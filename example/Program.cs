// The start: registers the scenes, loads the main menu and runs typed commands, one a line, a frame after each.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.PrefsFile = "playerprefs.txt";
		Scenes.Register();
		Host.LoadScene(0);
		Host.Frame();
		Console.WriteLine("Scene " + Application.loadedLevelName + ". Commands: <object> <Method> [value], key, tap, move, wait, load, show, prefs, quit.");
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
			Commands.Run(line);
		if (!Host.HasQuit) Application.Quit();
	}
}
