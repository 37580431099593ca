// Test helpers: a fresh start of the example's scene, and the side that lands well.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static GameController Game => GameController.Instance;

    // Forgets what earlier tests saved, as a first run would, and starts the mode.
    public static void Start(int mode, int level = 0)
    {
        PlayerPrefs.DeleteAll();
        MyClass.MyClass_Game_resurgenceState = 0;
        MyClass.MyClass_Game_tutorialState = 0;
        MyClass.MyClass_Game_correctBlockNumber = 1;
        MyClass.MyClass_Game_propertyPoints = 0;
        MyClass.MyClass_Game_firstRateFromPropertyInterface = 1;
        MyClass.MyClass_Game_shareNumerToday = 0;
        MyClass.MyClass_Game_localizationLanguageIndex = 0;
        MyClass.MyClass_Game_videoRewardEnable = MyClass.MyClass_Game_weChatShareRewardEnable = MyClass.MyClass_Game_facebookShareRewardEnable = 0;
        MyClass.MyClass_Game_bestScore = new int[4];
        MyClass.MyClass_Game_totalBestCombos = new int[4];
        MyClass.MyClass_Game_challengeLevelGrade = new int[3];
        MyClass.MyClass_Game_challengeLevelUnlockState = new[] { 1, 0, 0 };
        global::Game.Start(mode, level);
    }

    public static string Do(params string[] tokens)
    {
        string line = null;
        foreach (string token in tokens)
        {
            line = global::Game.Do(token);
        }
        return line;
    }

    public static Cap Cap(int position) => Enumerable.Range(0, 2).Select(i => Game.player.GetChild(i).GetComponent<Cap>()).First(cap => cap.capPositionIndex == position);

    public static Block Next => Game.blockList[Game.currentTargetBlockIndex + 1];

    // The side that brings the next block's colour on top; before a dye block, the side that keeps
    // below the colour that comes after it. A frozen player first taps the ice away.
    public static string Side()
    {
        if (Game.playerFrozenLayer > 0 || Next.blockType != 1)
        {
            return Next.blockColor == Cap(0).capColor ? "L" : "R";
        }
        int later = Game.blockList.Skip(Game.currentTargetBlockIndex + 2).Where(block => block.blockType != 1).Select(block => block.blockColor).FirstOrDefault(color => color != Next.blockColor, Cap(1).capColor);
        return later == Cap(1).capColor ? "L" : "R";
    }

    public static string Land() => Do(Side());

    public static string Miss() => Do(Side() == "L" ? "R" : "L");

    // Makes the next block one of the given type before the player lands on it.
    public static void NextIs(int blockType)
    {
        Next.blockType = blockType;
        Next.RefreshBlockSprite();
    }
}
