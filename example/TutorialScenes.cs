// Scene 7 of the start, the tutorial, and the story board scene Level6.
using UnityEngine;

public static class TutorialScenes
{
	public static void Tutorial() { }
	public static void Story() { }
}
