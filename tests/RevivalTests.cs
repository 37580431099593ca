/*
 * Exercises the revival offer that opens after a miss, and the screens reached from it. The tests
 * cover timing out or declining to the result screen, reviving for property points, the points
 * panel's earning buttons, video revival, the result screen's share, restart and menu buttons, and
 * the pause panel. Button names go to Game.Do as tokens, in the same way as taps. Results are read
 * from the status line, PlayerPrefs and MyClass statics.
 */
using System;
using UnityEngine;
using Xunit;

public class RevivalTests
{
    static ResurgenceTimeSlider Countdown => Play.Game.resurgenceInterface.GetComponent<ResurgenceInterface>().resurgenceTimeSlider;

    [Fact]
    public void TheOfferTimesOutOrIsDeclinedToTheResultScreen()
    {
        Play.Start(0);
        // The offer first shows 5.0s, and the result screen opens after "W5". RestartButtonClick
        // brings the score back to 0 before the second miss.
        Assert.Contains("open revival 5.0s", Play.Miss());
        Assert.Contains("open result", Play.Do("W5"));
        Play.Do("RestartButtonClick");
        Assert.Contains("score 0", Play.Miss());
        Assert.Contains("open result", Play.Do("ExitResurgenceInterface"));
    }

    [Fact]
    public void PointsRevivalKeepsTheScoreAndTheTopColour()
    {
        Play.Start(0);
        // With 15 points, the revival leaves 5 saved. It keeps score 2, drops the combo and
        // recolours block 0 to the top cap's colour.
        MyClass.MyClass_Game_propertyPoints = 15;
        Play.Land();
        Play.Land();
        Play.Miss();
        int top = Play.Cap(0).capColor;
        string line = Play.Do("PropertyResurgenceButtonClick");
        Assert.Contains("score 2 | Best  2 | no combo | points 5", line);
        Assert.Equal(5, PlayerPrefs.GetInt("propertyPoints"));
        Assert.Equal(top, Play.Game.blockList[0].blockColor);
        Assert.Equal(top, Play.Cap(0).capColor);
        // After one revival, the next miss goes straight to the result screen.
        Assert.Contains("open result", Play.Miss());
    }

    [Fact]
    public void WithoutEnoughPointsThePointsPanelPausesTheCountdown()
    {
        Play.Start(0);
        Play.Miss();
        // With no points, the button opens the points panel, and after "W1" the offer still shows
        // 5.0s, so the countdown is held while the panel is open.
        Assert.Contains("open revival 5.0s video points, points,", Play.Do("PropertyResurgenceButtonClick", "W1"));
        Play.Do("ViewVideoButtonClick");
        Assert.Equal(1, MyClass.MyClass_Game_videoRewardEnable);
        Assert.Equal(0, MyClass.MyClass_Game_videoRewardType);
        // Three shares enable the WeChat share reward. The fourth leaves it off and brings the
        // saved share count to 4.
        Play.Do("ShareLinkButtonClick", "ShareLinkButtonClick", "ShareLinkButtonClick");
        Assert.Equal(1, MyClass.MyClass_Game_weChatShareRewardEnable);
        Play.Do("ShareLinkButtonClick");
        Assert.Equal(0, MyClass.MyClass_Game_weChatShareRewardEnable);
        Assert.Equal(4, PlayerPrefs.GetInt("shareNumerToday"));
        Play.Do("FacebookInviteFriendsButtonClick");
        // After the panel closes, the countdown moves again.
        Assert.Contains("open revival 4.0s video points, player", Play.Do("ExitPropertyInterface", "W0.5"));
        // Rating grants 100 points once and saves firstRate as 0. A second rating leaves the
        // points at 100.
        Play.Do("PropertyResurgenceButtonClick", "RateGameButtonClick");
        Assert.Equal(100, MyClass.MyClass_Game_propertyPoints);
        Assert.Equal(0, PlayerPrefs.GetInt("firstRate", 1));
        Assert.Contains("points 100 |", Play.Do("RateGameButtonClick"));
    }

    [Fact]
    public void VideoRevivalArmsTheRewardAndAsksForTheAd()
    {
        Play.Start(0);
        Play.Miss();
        // Video revival enables the reward with type 2 and saves the current year.
        string line = Play.Do("VideoResurgenceButtonClick", "W1");
        Assert.Contains("open revival 5.0s points,", line);
        Assert.Equal(DateTime.Now.Year, PlayerPrefs.GetInt("lastVideoResurgenceYear"));
        Assert.Equal(1, MyClass.MyClass_Game_videoRewardEnable);
        Assert.Equal(2, MyClass.MyClass_Game_videoRewardType);
    }

    [Fact]
    public void ResultScreenSharesRestartsAndGoesToTheMenu()
    {
        Play.Start(0);
        Play.Land();
        Play.Miss();
        Play.Do("ExitResurgenceInterface", "FacebookShareButtonClick");
        // At language index 0, the Facebook share button sets the WeChat share reward type. At
        // index 1 the same button enables the Facebook reward instead.
        Assert.Equal(1, MyClass.MyClass_Game_weChatShareRewardType);
        MyClass.MyClass_Game_localizationLanguageIndex = 1;
        Play.Do("FacebookShareButtonClick", "ShareButtonClick", "RankButtonClick");
        Assert.Equal(1, MyClass.MyClass_Game_facebookShareRewardEnable);
        Assert.Equal(1, MyClass.MyClass_Game_facebookShareRewardType);
        // Restart keeps the best of 1 from the earlier run. MenuButtonClick ends with the Menu
        // scene.
        Assert.Contains("score 0 | Best  1", Play.Do("RestartButtonClick"));
        Assert.Contains("open revival", Play.Miss());
        Assert.Equal("scene Menu", Play.Do("ExitResurgenceInterface", "MenuButtonClick"));
    }

    [Fact]
    public void PauseOpensThePushPanelWithRestartAndMenu()
    {
        Play.Start(0);
        Play.Land();
        // Pause opens the push panel. Its restart resets the score but keeps best 1, and the panel
        // is closed after "W0.1".
        Assert.Contains("open push", Play.Do("pause"));
        Assert.Contains("score 0 | Best  1 | no combo | points 0 |", Play.Do("RestartButtonClickForPush"));
        Assert.EndsWith("open -", Play.Do("W0.1"));
        Play.Do("pause");
        Assert.Equal("scene Menu", Play.Do("MenuButtonClick1"));
    }
}
