/*
 * Plays tutorial mode (Play.Start(3)) by tapping where the hand object points. The tests check the
 * introduction panels on the canvas, the status text, and the run's end, which loads the menu and
 * resets the tutorial counters. A second test checks the checkpoints that a death reloads from.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    // Taps where the hand points; a frozen player, with the hand hidden, taps the ice.
    static string FollowTheHand()
    {
        GameObject hand = Play.Game.hand;
        // The hand's second child being active means a right tap; otherwise the tap is "L", which
        // also serves a frozen player.
        return Play.Do(hand.transform.GetChild(1).gameObject.activeSelf ? "R" : "L");
    }

    static void FollowTo(int correctBlockNumber)
    {
        while (MyClass.MyClass_Game_correctBlockNumber < correctBlockNumber)
        {
            FollowTheHand();
        }
    }

    [Fact]
    public void FollowingTheHandLandsEveryBlockAndEndsInTheMenu()
    {
        Play.Start(3);
        Assert.Equal(0, PlayerPrefs.GetInt("firstPlay", 1));
        Transform canvas = Play.Game.uiCanvas;
        // Canvas children 6 to 9 are the four block introductions, in order.
        Assert.Equal(new[] { "StainerIntroduce(Clone)", "SpikeIntroduce(Clone)", "MoverIntroduce(Clone)", "IceIntroduce(Clone)" }, Enumerable.Range(6, 4).Select(i => canvas.GetChild(i).name));
        Assert.Contains("caps 1/0 | next 1 type 0, then 0 0 3 3 0 | hand L | help HelpInfo/0 | open -", Play.Do("W0"));
        FollowTo(17);
        // At block 17 the ice introduction opens and the hand hides for one thawing tap, then
        // points right again.
        Assert.Contains("hand - | help HelpInfo/4 | open ice introduce", Play.Do("W0"));
        Assert.Contains("hand - | help HelpInfo/4", FollowTheHand());
        Assert.Contains("hand R | help HelpInfo/0", FollowTheHand());
        FollowTo(21);
        Assert.Contains("no combo", Play.Do("W0"));
        // The tap after block 21 loads the Menu and resets the count, the score and the tutorial
        // state.
        Assert.Equal("scene Menu", FollowTheHand());
        Assert.Equal(1, MyClass.MyClass_Game_correctBlockNumber);
        Assert.Equal(0, MyClass.MyClass_Game_score);
        Assert.Equal(0, MyClass.MyClass_Game_tutorialState);
    }

    [Fact]
    public void DeathsReloadTheTutorialFromItsCheckpoints()
    {
        Play.Start(3);
        FollowTo(9);
        Play.Miss();
        // A death after block 9 reloads checkpoint 1 at block 8, and staying on the spike after
        // block 13 reloads checkpoint 2 at block 12. A death at block 15 keeps checkpoint 2 and
        // the count 15.
        Assert.Contains("caps 0/3 | next 3 type 2, then 0 3 0 0 3 | hand R", Play.Do("W1"));
        Assert.Equal(1, MyClass.MyClass_Game_tutorialState);
        Assert.Equal(8, MyClass.MyClass_Game_correctBlockNumber);
        FollowTo(13);
        Play.Do("W2");
        Assert.Contains("caps 0/3 | next 0 type 3, then 3 3 0 0 3 | hand L", Play.Do("W1"));
        Assert.Equal(2, MyClass.MyClass_Game_tutorialState);
        Assert.Equal(12, MyClass.MyClass_Game_correctBlockNumber);
        FollowTo(15);
        Play.Miss();
        Play.Do("W1");
        Assert.Equal(2, MyClass.MyClass_Game_tutorialState);
        Assert.Equal(15, MyClass.MyClass_Game_correctBlockNumber);
    }
}
