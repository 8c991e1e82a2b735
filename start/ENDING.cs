// The ENDING scene.
using UnityEngine;

static class EndingScene
{
	public static void Build()
	{
	}
}
