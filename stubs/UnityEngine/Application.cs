// Stand-in for the Unity engine's application, time, log, saved settings (PlayerPrefs, kept in a plain
// text file), animation and sound services.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static int targetFrameRate;

		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}

		// The named scene replaces this one at the end of the frame.
		public static void LoadLevel(string name) { Engine.nextScene = name; }

		public static void OpenURL(string url) { Engine.Out.WriteLine("open URL " + url); }
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> data
		{
			get
			{
				if (values == null) Load();
				return values;
			}
		}

		// One "key<TAB>value" a line.
		internal static void Load()
		{
			values = new Dictionary<string, string>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		public static bool HasKey(string key) { return data.ContainsKey(key); }

		public static int GetInt(string key) { return data.TryGetValue(key, out string v) && int.TryParse(v, out int n) ? n : 0; }

		public static void SetInt(string key, int value) { data[key] = value.ToString(); }

		public static string GetString(string key) { return data.TryGetValue(key, out string v) ? v : ""; }

		public static void SetString(string key, string value) { data[key] = value; }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in data) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public class Animation : Behaviour
	{
		public string clip;

		public bool Play() { return true; }

		public bool Play(string name)
		{
			clip = name;
			return true;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip sound) { Console.Error.WriteLine("sound " + sound.name); }

		public void Play() { Console.Error.WriteLine("sound " + clip.name); }

		public void Stop() { Console.Error.WriteLine("sound stop " + clip.name); }
	}
}
