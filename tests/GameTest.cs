// Shared test setup: a fresh engine with the example's scenes, and the game's statics and prefs reset for each test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for every test: it restores each writable static field of the game's assemblies, then
/// resets the host and registers the scenes. It also offers helpers that run commands, capture
/// console output and read objects, texts and coins. The first construction runs every class
/// constructor and records the static values that result, so each later test starts from that same
/// state.
/// </summary>
public abstract class GameTest
{
	static List<(FieldInfo field, object value)> statics;

	protected GameTest()
	{
		if (statics == null)
		{
			// Host is left out because Host.Reset restores it, and open generic types are skipped
			// because their static fields have no value to read.
			IEnumerable<Type> types = new[] { typeof(MainMenu).Assembly, typeof(PELDERIXInAppPurchases).Assembly }
				.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters && t != typeof(Host));
			foreach (Type t in types) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			statics = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToList();
		}
		// Must run before Host.Reset and scene registration, so that these see the restored
		// statics.
		foreach (var s in statics) s.field.SetValue(null, s.value);
		Host.Reset();
		Scenes.Register();
	}

	protected static void Load(string scene)
	{
		Host.LoadScene(scene);
		Host.Frame();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
	}

	protected static string Said(params string[] commands)
	{
		TextWriter old = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try { Do(commands); }
		finally { Console.SetOut(old); }
		// Console output is restored even when a command throws, through the finally block above.
		return said.ToString();
	}

	protected static GameObject Obj(string name) { return Host.Live.First(g => g.name == name); }
	protected static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
	protected static int Coins { get { return PlayerPrefs.GetInt("CashPref"); } set { PlayerPrefs.SetInt("CashPref", value); } }
}
