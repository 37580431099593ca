using UnityEngine;
using Xunit;

public class EndlessTests
{
    [Fact]
    public void GoodSideScoresAndWrongSideOpensTheRevival()
    {
        Play.Start(0);
        Assert.Equal(10, Play.Game.blockList.Count);
        string line = Play.Land();
        Assert.Contains("score 1 | Best  1 | COMBO  1", line);
        Assert.Equal(1, Play.Game.currentTargetBlockIndex);
        line = Play.Miss();
        Assert.Contains("open revival", line);
        Assert.Contains("player crushed", line);
        Assert.False(Play.Game.player.gameObject.activeSelf);
    }
}
