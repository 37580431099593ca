/*
 * Plays climbing mode, started with Play.Start(2), and checks two things. Blocks made after the
 * tightening steps get shorter stay and shake periods as the score rises. The first dye block
 * (type 1) appears as the 102nd block, and the best score is saved under that mode's key only.
 */
using UnityEngine;
using Xunit;

public class ClimbingTests
{
    [Fact]
    public void BlocksAfterTheTwentiethTightenWithTheScoreAndTimeOutToTheResult()
    {
        Play.Start(2);
        for (int i = 0; i < 30; i++)
        {
            Play.Land();
        }
        for (int index = Play.Game.currentTargetBlockIndex; index < Play.Game.blockList.Count; index++)
        {
            // A block's score-when-made is its index minus the fixed block number. At 10 the stay
            // is 6 - 0.5 = 5.5 and the shake is 2.5. At 40 the shake reaches 3 - 2 = 1, which
            // Mathf.Max holds as the floor.
            int scoreWhenMade = index - MyClass.MyClass_Game_fixedBlockNumber;
            Assert.Equal(6 - 0.05f * scoreWhenMade, Play.Game.blockList[index].playerStayPeriod, 3);
            Assert.Equal(Mathf.Max(1, 3 - 0.05f * scoreWhenMade), Play.Game.blockList[index].blockShakePeriod, 3);
        }
        Assert.Contains("open -", Play.Do("W6"));
        Assert.Contains("open result", Play.Do("W2"));
    }

    [Fact]
    public void DyeBlocksComeOnlyAfterTheHundredthAndTheBestIsKeptPerMode()
    {
        Play.Start(2);
        int firstDye = 0;
        while (firstDye == 0)
        {
            Play.Land();
            if (Play.Game.blockList[Play.Game.blockList.Count - 1].blockType == 1)
            {
                // The list count at the moment the newest block first has type 1.
                firstDye = Play.Game.blockList.Count;
            }
        }
        Assert.Equal(102, firstDye);
        // The best score of mode 2 is kept under bestScore2, and the key of mode 0 stays unset.
        Assert.Equal(MyClass.MyClass_Game_score, PlayerPrefs.GetInt("bestScore2"));
        Assert.Equal(0, PlayerPrefs.GetInt("bestScore0"));
    }
}
