// Runs a scene as the start program does, from a fresh start with the given save, and returns what the
// screen printed.
using System;
using System.IO;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string Prefs;
	public static StringWriter Sounds;

	// saved: PlayerPrefs lines, "key<TAB>value".
	public static string Run(string scene, string input, int mission = 0, string lang = "ja_JP.UTF-8", params string[] saved)
	{
		Program.Register();
		Prefs = Path.GetTempFileName();
		File.WriteAllLines(Prefs, saved);
		Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
		Environment.SetEnvironmentVariable("LANG", lang);
		ResetGlobalParam();
		var screen = new StringWriter();
		Sounds = new StringWriter();
		Engine.Out = screen;
		Console.SetError(Sounds);
		Engine.Restart();
		GlobalParam.MissionID = mission;
		Engine.LoadScene(scene);
		Engine.Run(new StringReader(input));
		return screen.ToString();
	}

	// A fresh start of the program: GlobalParam's initial values, by running its static initializer again.
	public static void ResetGlobalParam()
	{
		var reset = new DynamicMethod("reset", null, Type.EmptyTypes, typeof(GlobalParam).Module, true);
		reset.GetILGenerator().Emit(OpCodes.Call, typeof(GlobalParam).TypeInitializer);
		reset.GetILGenerator().Emit(OpCodes.Ret);
		reset.Invoke(null, null);
	}

	// Runs more input in the scene that is loaded, and returns what the screen printed meanwhile.
	public static string More(string input)
	{
		var screen = new StringWriter();
		Engine.Out = screen;
		Engine.Run(new StringReader(input));
		return screen.ToString();
	}

	public static string Saved(string key)
	{
		foreach (string line in File.ReadAllLines(Prefs))
			if (line.StartsWith(key + "\t")) return line.Substring(key.Length + 1);
		return null;
	}
}
