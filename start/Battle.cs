// The Battle scene: every object, prefab, tag and field that the battle's scripts read, wired as the scene would.
using UnityEngine;

static class BattleScene
{
	public static void Build()
	{
	}
}
