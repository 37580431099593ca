/*
 * Plays endless mode (Play.Start(0)) through the Play helpers and checks the status line that
 * Game.Do returns, the saved PlayerPrefs and the scene objects. The tests cover scoring and
 * combos, cap order on each tap side, and the dye, point, mover, spike and ice block types. They
 * also cover the shake and fall of a block held too long. One test instead runs the built program
 * in a separate process so that it starts from a saved prefs file.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class EndlessTests
{
    [Fact]
    public void GoodSideScoresAndWrongSideOpensTheRevival()
    {
        Play.Start(0);
        Assert.Equal(7, Play.Game.blockList.Count);
        // Land taps the side Play.Side picks, so the first tap scores 1 and starts a combo of 1.
        // Miss taps the other side, which the test expects to crush the player and hide it.
        string line = Play.Land();
        Assert.Contains("score 1 | Best  1 | COMBO  1", line);
        line = Play.Miss();
        Assert.Contains("open revival", line);
        Assert.Contains("player crushed", line);
        Assert.False(Play.Game.player.gameObject.activeSelf);
    }

    [Fact]
    public void LowJumpKeepsTheOrderAndHighJumpSwapsOnce()
    {
        Play.Start(0);
        Cap top = Play.Cap(0), bottom = Play.Cap(1);
        // With the next colour equal to the top cap's, "L" leaves the caps in order. Matching the
        // bottom cap's colour then makes "R" the good tap, and that tap swaps the caps.
        Play.Next.blockColor = top.capColor;
        Play.Do("L");
        Assert.Same(top, Play.Cap(0));
        Play.Next.blockColor = bottom.capColor;
        Play.Do("R");
        Assert.Same(bottom, Play.Cap(0));
        Assert.Equal(2, Play.Game.currentTargetBlockIndex);
        Assert.Equal(2, MyClass.MyClass_Game_score);
        Vector3 block = Play.Game.blockList[2].transform.position;
        // After landing, the bottom cap sits 0.55 above the block and the top cap sits twice that.
        Assert.Equal(block.y + 0.55f, Play.Cap(1).transform.position.y, 3);
        Assert.Equal(block.y + 1.1f, Play.Cap(0).transform.position.y, 3);
    }

    [Fact]
    public void LateTapEndsTheComboAndRecordsAreSaved()
    {
        Play.Start(0);
        Play.Land();
        Assert.Contains("COMBO  2", Play.Land());
        // A "W1" between landings ends the combo, so the third landing shows combo 1. The saved
        // best combo keeps the earlier 2.
        Play.Do("W1");
        Assert.Contains("score 3 | Best  3 | COMBO  1", Play.Land());
        Assert.Equal(3, PlayerPrefs.GetInt("bestScore0"));
        Assert.Equal(2, PlayerPrefs.GetInt("totalBestCombos0"));
    }

    [Fact]
    public void ASecondRunShowsTheSavedBest()
    {
        // The child process runs in a temporary folder whose PlayerPrefs.txt already holds
        // bestScore0=7. The test expects the first status line to show that best, so the saved
        // prefs are loaded from the working directory at start.
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), "bestScore0=7\n");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Game).Assembly.Location + " 0") { WorkingDirectory = folder, RedirectStandardOutput = true };
        using Process example = Process.Start(start);
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        Assert.Contains("score 0 | Best  7", output);
    }

    [Fact]
    public void DyeRecoloursTheTopCapAndPropertyPointsRiseToTheCap()
    {
        Play.Start(0);
        // A type 1 block recolours the top cap to its own colour and still scores.
        Play.NextIs(1);
        Play.Next.blockColor = 4;
        Play.Do("L");
        Assert.Equal(4, Play.Cap(0).capColor);
        Assert.Equal(1, MyClass.MyClass_Game_score);
        // A type 5 block adds one property point and saves it.
        Play.NextIs(5);
        Play.Next.blockColor = 4;
        Assert.Contains("points 1", Play.Land());
        Assert.Equal(1, PlayerPrefs.GetInt("propertyPoints"));
        MyClass.MyClass_Game_propertyPoints = MyClass.MyClass_Game_maxPropertyPoints;
        Play.NextIs(5);
        // Once the points are at the maximum, the shown count stays at 999.
        Assert.Contains("points 999", Play.Land());
    }

    [Fact]
    public void MoverCarriesTheCapsAndATapAwayFromItsStartHopsInPlace()
    {
        Play.Start(0);
        Play.NextIs(2);
        Play.Land();
        Block mover = Play.Game.blockList[1];
        // The top cap's horizontal offset from the mover is measured before the mover shifts.
        float capOffset = Play.Cap(1).transform.position.x - mover.transform.position.x;
        Play.Do("W1");
        Assert.Equal(1, Play.Game.capJumpPositionState);
        // After "W1" the mover has drifted out of line with the next block, and
        // capJumpPositionState is 1.
        Assert.NotEqual(0, Play.Game.blockList[1].transform.position.x - Play.Game.blockList[2].transform.position.x, 2);
        Cap top = Play.Cap(0);
        // A tap while the mover is away from its start swaps the caps but does not advance the
        // index or the score.
        Play.Do("R");
        Assert.Equal(1, Play.Game.currentTargetBlockIndex);
        Assert.Equal(1, MyClass.MyClass_Game_score);
        Assert.NotSame(top, Play.Cap(0));
        // Steps in 0.1 increments until the hop ends. The offset check then shows that the caps
        // rode along with the mover.
        while (Play.Game.capJumpPositionState > 0)
        {
            Play.Do("W0.1");
        }
        Assert.Equal(capOffset, Play.Cap(1).transform.position.x - mover.transform.position.x, 3);
        Play.Land();
        Assert.Equal(2, Play.Game.currentTargetBlockIndex);
        Assert.Equal(2, MyClass.MyClass_Game_score);
    }

    [Fact]
    public void SpikesCrushAPlayerWhoStays()
    {
        Play.Start(0);
        Play.NextIs(3);
        Play.Land();
        Play.Land();
        // The player left the spike block before "W2", so no panel opens. Staying on the second
        // spike block for the same time crushes the player.
        Assert.Contains("open -", Play.Do("W2"));
        Play.NextIs(3);
        Play.Land();
        string line = Play.Do("W2");
        Assert.Contains("open revival", line);
        Assert.Contains("player crushed", line);
    }

    [Fact]
    public void IceTakesTwoTapsToThawBeforeAJump()
    {
        Play.Start(0);
        Play.NextIs(4);
        Play.Land();
        // Landing on ice sets two frozen layers and adds one child under the player's second
        // child. Two taps then clear both without moving the player off block 1.
        Assert.Equal(2, Play.Game.playerFrozenLayer);
        Assert.Equal(1, Play.Game.player.GetChild(1).childCount);
        Play.Do("L", "L");
        Assert.Equal(0, Play.Game.playerFrozenLayer);
        Assert.Equal(0, Play.Game.player.GetChild(1).childCount);
        Assert.Equal(1, Play.Game.currentTargetBlockIndex);
        Play.Land();
        Assert.Equal(2, Play.Game.currentTargetBlockIndex);
    }

    [Fact]
    public void PastItsStayTheBlockShakesThenEverythingFalls()
    {
        Play.Start(0);
        Play.Land();
        Block block = Play.Game.blockList[1];
        float capHeight = Play.Cap(0).transform.position.y;
        // Shortening the stay to 0.5 makes "W0.7" pass it. The block starts shaking, but the game
        // is still playing.
        block.playerStayPeriod = 0.5f;
        Play.Do("W0.7");
        Assert.True(block.blockShakeTimerEnable);
        Assert.Equal(AllGameState.Game_Playing, MyClass.MyClass_Game_gameState);
        // One more "W1" opens the revival with death type 1, not a crush. After a further "W1" the
        // caps are 10 units lower and the block is inactive.
        string line = Play.Do("W1");
        Assert.Contains("open revival", line);
        Assert.DoesNotContain("crushed", line);
        Assert.Equal(1, Play.Game.playerDeathType);
        Play.Do("W1");
        Assert.Equal(capHeight - 10, Play.Cap(0).transform.position.y, 3);
        Assert.False(block.gameObject.activeSelf);
    }
}
