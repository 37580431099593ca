/*
 * Holds the round outcomes and, as static fields, the shared settings, level data and round state
 * that the Game scene reads and writes. Static initializers run in textual order on first use, so
 * the saved records are read from PlayerPrefs at that point. The level and tutorial rows list one
 * (colour, type) pair per block.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Game_Playing is the default value, so MyClass_Game_gameState counts as playing until something
/// sets it, and Game.Do stops waiting on a tap once it leaves that value.
/// </summary>
public enum AllGameState
{
    Game_Playing,
    Game_Defeat,
    Game_Win
}

/// <summary>
/// The game's shared settings and round state. Static, so it outlives a reload of the Game scene;
/// the saved records start from PlayerPrefs under the keys GameController saves them with.
/// </summary>
public static class MyClass
{
    //关卡与教程数据：每个方块一对（颜色，类型）////////////////////////////////////
    // Type 0 plain, 1 dye, 2 mover, 3 spike, 4 ice, 5 property.
    public static int[][] MyClass_Game_challengeModeBlockSetting =
    {
        new int[] { 0, 0, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 1, 0, 1, 0, 0, 0, 1, 0, 0, 0 },
        new int[] { 2, 0, 3, 0, 3, 0, 2, 0, 2, 5, 3, 0, 4, 1, 4, 0, 2, 0, 4, 0, 4, 0, 2, 0, 2, 0, 4, 0 },
        new int[] { 1, 0, 4, 0, 1, 0, 1, 2, 4, 0, 4, 0, 0, 1, 0, 0, 4, 0, 0, 0, 0, 0, 4, 0, 4, 0, 0, 0, 4, 0, 0, 0 },
    };
    // Blocks 4 and 6 dye, 8 moves, 12 has spikes, 16 is ice. Rows 1 and 2 are its tail from the
    // checkpoints, block 7 (correct count 8) and block 11 (correct count 12).
    private static int[] tutorialBlocks =
    {
        1, 0, 1, 0, 0, 0, 0, 0, 3, 1, 3, 0, 0, 1, 0, 0, 3, 2, 0, 0, 3, 0,
        0, 0, 0, 3, 3, 0, 3, 0, 0, 0, 0, 4, 3, 0, 0, 0, 0, 0, 3, 0, 3, 0
    };
    /// <summary>
    /// Each block takes two elements, so element 14 starts pair 7 and element 22 starts pair 11; an
    /// array range makes a new array holding the tail.
    /// </summary>
    public static int[][] MyClass_Game_tutorialModeBlockSetting = { tutorialBlocks, tutorialBlocks[14..], tutorialBlocks[22..] };
    // The side (0 left, 1 right) that lands well on block k + 1 of the tutorial.
    public static int[] MyClass_Game_tutorialModeClickAnswer = { 0, 1, 0, 0, 0, 1, 0, 1, 1, 1, 1, 0, 1, 0, 1, 0, 1, 1, 0, 1, 0 };

    //场景布局，方块池与玩家的本地坐标/////////////////////////////////////////////
    public static int MyClass_Game_fixedBlockNumber = 7;                                    //同屏方块数
    /// <summary>
    /// These are local coordinates inside the pools and the player, which Game scales by 0.01, so
    /// -300 here is -3 world units.
    /// </summary>
    public static Vector3 MyClass_Game_firstBlockLocalPosition = new Vector3(0, -300, 0);
    public static Vector3[] MyClass_Game_blockSpace = { new Vector3(-108, 144, 0), new Vector3(108, 144, 0) };
    /// <summary>
    /// Index 0 is the top cap and 1 the lower one, matching Cap.capPositionIndex, which Status uses
    /// to order the caps.
    /// </summary>
    public static Vector3[] MyClass_Game_capSpace = { new Vector3(0, 110, 0), new Vector3(0, 55, 0) };   //0上帽，1下帽

    //规则参数/////////////////////////////////////////////////////////////////////
    public static int MyClass_Game_dyeingBlockSpace = 12;
    public static int MyClass_Game_propertyBlockSpace = 15;
    public static float MyClass_Game_comboTimeThreshold = 0.5f;
    public static int MyClass_Game_maxPropertyPoints = 999;
    public static int MyClass_Game_resurgencePropertyCost = 10;
    public static int MyClass_Game_ValidTargetShareNumber = 3;

    //回合状态/////////////////////////////////////////////////////////////////////
    public static AllGameState MyClass_Game_gameState;
    public static int MyClass_Game_currentGameMode;
    public static int MyClass_Game_currentChallengeLevel;
    public static int MyClass_Game_currentPlayerType;
    public static int MyClass_Game_score;
    public static int MyClass_Game_correctBlockNumber = 1;
    public static int MyClass_Game_localBestCombos;
    /// <summary>
    /// ResurgenceInterface sets this to 1 when it opens, and AccountInterface sets it back to 0, so
    /// a round started from the result screen starts without a revival used.
    /// </summary>
    public static int MyClass_Game_resurgenceState;
    public static int[] MyClass_Game_playerDieColor = new int[2];
    public static int MyClass_Game_tutorialState;
    public static int MyClass_Game_firstPlay = 1;
    public static int MyClass_Game_localizationLanguageIndex;
    public static bool MyClass_Game_musicEnable = true;
    public static bool MyClass_Game_soundEnable = true;
    public static int MyClass_Game_shareNumerToday;
    /// <summary>
    /// Only the first level starts open.
    /// </summary>
    public static int[] MyClass_Game_challengeLevelUnlockState = { 1, 0, 0 };                //第一关开放

    //待领取奖励/////////////////////////////////////////////////////////////////////
    public static int MyClass_Game_videoRewardEnable;
    public static int MyClass_Game_videoRewardType;
    public static int MyClass_Game_weChatShareRewardEnable;
    public static int MyClass_Game_weChatShareRewardType;
    public static int MyClass_Game_facebookShareRewardEnable;
    public static int MyClass_Game_facebookShareRewardType;

    //存档记录/////////////////////////////////////////////////////////////////////
    public static int[] MyClass_Game_bestScore = Saved("bestScore", 4);
    /// <summary>
    /// Both records hold four entries, read from the keys "totalBestCombos0" to "totalBestCombos3",
    /// and likewise for bestScore.
    /// </summary>
    public static int[] MyClass_Game_totalBestCombos = Saved("totalBestCombos", 4);
    /// <summary>
    /// This initializer runs after the level table's, which is declared above it, so it gets one
    /// grade per level: three here.
    /// </summary>
    public static int[] MyClass_Game_challengeLevelGrade = Saved("challengeLevelGrade", MyClass_Game_challengeModeBlockSetting.Length);
    /// <summary>
    /// PlayerPrefs.GetInt gives 0 for a key that was never saved, so a fresh install starts with no
    /// points and zeroed records.
    /// </summary>
    public static int MyClass_Game_propertyPoints = PlayerPrefs.GetInt("propertyPoints");
    /// <summary>
    /// Unlike the other records, this one defaults to 1 when nothing is saved.
    /// </summary>
    public static int MyClass_Game_firstRateFromPropertyInterface = PlayerPrefs.GetInt("firstRate", 1);

    /// <summary>
    /// Reads count ints from the keys key + "0" up to key + (count − 1).
    /// </summary>
    private static int[] Saved(string key, int count)
    {
        return Enumerable.Range(0, count).Select(i => PlayerPrefs.GetInt(key + i)).ToArray();
    }

    /// <summary>
    /// Passing MyClass_Game_musicEnable or MyClass_Game_soundEnable as enable turns the call into
    /// nothing while that setting is off.
    /// </summary>
    public static void AudioPlay(AudioSource audioSource, bool enable)
    {
        if (enable)
        {
            audioSource.Play();
        }
    }

    /// <summary>
    /// PlayOneShot lets the clip overlap whatever the source is already playing.
    /// </summary>
    public static void AudioPlay(AudioSource audioSource, AudioClip audioClip, bool enable)
    {
        if (enable)
        {
            audioSource.PlayOneShot(audioClip);
        }
    }
}
