/*
 * Plays challenge mode through the Play helper, whose answers are lines of text searched for a
 * star count and an opened panel. The tests check the saved grades, unlock keys and static game
 * values after wins, lost stars, a defeat and the panel buttons.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    /// <summary>
    /// Lands again until the answer reports the win or the defeat panel, then returns that final
    /// line.
    /// </summary>
    static string PlayThrough()
    {
        string line = Play.Do("W0");
        while (!line.Contains("open win") && !line.Contains("open defeat"))
        {
            line = Play.Land();
        }
        return line;
    }

    [Fact]
    public void EveryLevelPlaysThroughWithThreeStarsAndUnlocksTheNext()
    {
        Play.Start(1, 0);
        Assert.Contains("stars 3", Play.Do("W0"));
        Assert.Contains("stars 3 | open win", PlayThrough());
        // A three-star win of level 0 saves grade 3 for it and unlocks level 1.
        Assert.Equal(3, PlayerPrefs.GetInt("challengeLevelGrade0"));
        Assert.Equal(1, PlayerPrefs.GetInt("challengeLevelUnlockState1"));
        Play.Do("RestartButtonClick2");
        Assert.Equal(0, MyClass.MyClass_Game_currentChallengeLevel);
        PlayThrough();
        // Each further configured level is reached with the next-level button, must open with the
        // first block colour of its setting, and must end in a three-star win.
        for (int level = 1; level < MyClass.MyClass_Game_challengeModeBlockSetting.Length; level++)
        {
            Play.Do("NextLevelButtonClick");
            Assert.Equal(level, MyClass.MyClass_Game_currentChallengeLevel);
            Assert.Equal(MyClass.MyClass_Game_challengeModeBlockSetting[level][0], Play.Game.blockList[0].blockColor);
            Assert.Contains("open win", PlayThrough());
            Assert.Equal(3, PlayerPrefs.GetInt("challengeLevelGrade" + level));
        }
        Assert.Contains("open win", Play.Do("NextLevelButtonClick", "FacebookShareButtonClick2"));
        Assert.Equal(1, MyClass.MyClass_Game_weChatShareRewardType);
        Assert.Equal("scene Menu", Play.Do("MenuButtonClick3"));
    }

    [Fact]
    public void ComboStopsTakeStarsAndOnlyABetterGradeIsSaved()
    {
        Play.Start(1, 0);
        // A saved grade of 2 above the final grade of 1 shows that a worse result is not written
        // over it. The stars run 3, 2, 1, 1 as the W1 landings go on.
        MyClass.MyClass_Game_challengeLevelGrade[0] = 2;
        Play.Do("W1");
        Assert.Contains("stars 3", Play.Land());
        Play.Do("W1");
        Assert.Contains("stars 2", Play.Land());
        Play.Do("W1");
        Assert.Contains("stars 1", Play.Land());
        Play.Do("W1");
        Assert.Contains("stars 1", Play.Land());
        Assert.Contains("open win", PlayThrough());
        Assert.Equal(1, Play.Game.challengeGrade);
        Assert.Equal(2, MyClass.MyClass_Game_challengeLevelGrade[0]);
    }

    [Fact]
    public void AWrongLandingIsADefeatThatKeepsTheSavedGrade()
    {
        Play.Start(1, 0);
        MyClass.MyClass_Game_challengeLevelGrade[0] = 2;
        Play.Land();
        Assert.Contains("stars 0 | open defeat", Play.Miss());
        Assert.Equal(2, MyClass.MyClass_Game_challengeLevelGrade[0]);
        MyClass.MyClass_Game_localizationLanguageIndex = 1;
        Play.Do("FacebookShareButtonClick1");
        Assert.Equal(1, MyClass.MyClass_Game_facebookShareRewardEnable);
        Assert.Contains("stars 3 | open -", Play.Do("RestartButtonClick1"));
        Play.Miss();
        Assert.Equal("scene Menu", Play.Do("MenuButtonClick2"));
    }
}
