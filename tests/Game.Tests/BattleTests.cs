using UnityEngine;
using Xunit;

public class BattleTests
{
	[Fact]
	public void TheBattleOpensWithTheMissionsFigures()
	{
		string screen = Play.Run("Battle", "wait 4", 5, "en_US.UTF-8", "PlayerLevel\t3", "trutreal\tEND");

		Assert.Contains("PlayerCost: \"3\"", screen);
		Assert.Contains("EnemyCost: \"3\"", screen);
		Assert.Contains("PlayerLifeText: \"8\"", screen);
		Assert.Contains("EnemyLifeText: \"5\"", screen);
		Assert.Contains("StartText: \"Battle\"\nStartText: \"Start\"\nhide StartText", screen);
		Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
	}
}
