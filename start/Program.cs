// The start program: it does the engine's part, loading a scene built as the editor would build it and
// running the frames on the commands read from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Register()
	{
		Engine.Scenes["Battle"] = BattleScene.Build;
		Engine.Scenes["Home"] = HomeScene.Build;
		Engine.Scenes["ENDING"] = EndingScene.Build;
	}

	// dotnet run --project start -- [SCENE] [MISSION]
	public static void Main(string[] args)
	{
		Register();
		GlobalParam.MissionID = args.Length > 1 ? int.Parse(args[1]) : 0;
		Engine.LoadScene(args.Length > 0 ? args[0] : "Battle");
		Engine.Run(Console.In);
	}
}
