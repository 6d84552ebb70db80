// The typed commands of the start: button presses and animation events, keys, taps, moves, waits, loads and what the scene shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// Splits on spaces and tabs and ignores blank lines. Any error is printed as the line plus a
	/// reason; an IndexOutOfRangeException means too few words, e.g. "tap 3" reading a missing
	/// w[2].
	/// </summary>
	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try { Command(w); }
		catch (Exception e) { Console.WriteLine(line.Trim() + ": " + (e is IndexOutOfRangeException ? "a value is missing" : e.Message)); }
		while (Host.SceneJustLoaded && !Host.HasQuit) Host.Frame(); // a player first sees a loaded scene after its first frame
	}

	/// <summary>
	/// Fixed words are handled first. Any other first word is an object name and the second a
	/// method, with the remaining words joined as one argument, e.g. "GameManager SetLevel 3" calls
	/// SetLevel with "3" converted to its parameter type. Most commands then run one frame so their
	/// effects show.
	/// </summary>
	static void Command(string[] w)
	{
		switch (w[0])
		{
			case "quit": Application.Quit(); return;
			case "prefs":
				foreach (var p in Host.Prefs.OrderBy(p => p.Key)) Console.WriteLine(p.Key + " = " + p.Value);
				return;
			case "show": Show(w.Length > 1 ? string.Join(" ", w.Skip(1)) : null); return;
			case "wait": Host.Run(Number(w[1])); return;
			case "load":
				// A number loads by build index; anything else loads by scene name.
				if (int.TryParse(w[1], out int index)) Host.LoadScene(index);
				else Host.LoadScene(w[1]);
				Host.Frame();
				return;
			// Key names ignore case, e.g. "key space" gives KeyCode.Space; an unknown name throws
			// and is printed by Run.
			case "key": Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); return;
			case "tap": Host.Tap(Number(w[1]), Number(w[2])); return;
			case "move":
				Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				Host.Frame();
				return;
		}
		Call(w[0], w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null);
		Host.Frame();
	}

	/// <summary>
	/// Uses the invariant culture, so "0.5" parses the same under every machine locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		// When GameObject.Find misses, e.g. for an inactive object, Host.Live is searched by name;
		// with duplicate names the first match wins.
		GameObject go = GameObject.Find(name) ?? Host.Live.FirstOrDefault(g => g.name == name);
		if (go == null) throw new ArgumentException("No object named " + name);
		return go;
	}

	/// <summary>
	/// Every script on the object that has the method is called, not only the first.
	/// </summary>
	public static void Call(string objectName, string method, string value)
	{
		Host.RunStarts(); // as in Unity, a press reaches scripts only after their Start
		// Unlike Find, this lookup has no fallback, so inactive objects are refused with a
		// message.
		GameObject go = GameObject.Find(objectName);
		if (go == null)
		{
			Console.WriteLine("No active object named " + objectName);
			return;
		}
		bool found = false;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			// Overloads are picked by parameter count: no value needs a parameterless method, and
			// a value needs a one-parameter one. The first such overload in reflection order is
			// used.
			MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (value == null ? 0 : 1));
			if (m == null) continue;
			found = true;
			object[] args = value == null ? new object[0] : new[] { Convert(value, m.GetParameters()[0].ParameterType) };
			try
			{
				object result = m.Invoke(mb, args);
				// A method returning IEnumerator is started as a coroutine, so it keeps running
				// over later frames instead of stopping at its first yield.
				if (result is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				// The script's own exception is reported, and the remaining scripts are still
				// called.
				Host.Report(e.InnerException, mb.GetType().Name + "." + method);
			}
		}
		if (!found) Console.WriteLine("No script on " + objectName + " has " + method);
	}

	/// <summary>
	/// GameObject parameters take an object name. Other types go through ChangeType, which handles
	/// numbers and bools but throws for enums; Run catches and prints that error.
	/// </summary>
	static object Convert(string value, Type type)
	{
		if (type == typeof(GameObject)) return Find(value);
		if (type == typeof(string)) return value;
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static void Show(string name)
	{
		// Without a name, prints the scene and every object active in hierarchy along with its
		// text.
		if (name == null)
		{
			Console.WriteLine("Scene " + Application.loadedLevelName + " (" + Application.loadedLevel + ")");
			foreach (GameObject g in Host.Live.Where(g => g.activeInHierarchy))
				Console.WriteLine("  " + g.name + (Text(g) != null ? ": " + Text(g) : ""));
			return;
		}
		GameObject go = Find(name);
		Console.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position);
		if (Text(go) != null) Console.WriteLine("  text: " + Text(go));
		if (go.GetComponent<Button>() != null) Console.WriteLine("  interactable: " + go.GetComponent<Button>().interactable);
		if (go.GetComponent<Image>() != null) Console.WriteLine("  fill: " + go.GetComponent<Image>().fillAmount);
		Console.WriteLine("  scripts: " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)));
	}

	static string Text(GameObject g)
	{
		// A Text component's text wins over a TextMesh's; the result is null when neither exists.
		return g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
	}
}
