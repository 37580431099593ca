// The host's part, done as Unity would do it: the Game scene's objects and the prefabs (Unity keeps
// them as scene and prefab files), the choice of mode and level (the menu's part), the frames, and
// what a player does, one token at a time. "Menu" is an empty scene: the menu is not in these files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// GameController.Instance is read afresh on each use, so after the Game scene is rebuilt this
    /// gives the new controller.
    /// </summary>
    static GameController Controller => GameController.Instance;
    /// <summary>
    /// Static, so it outlives scene loads: the prefabs are made on the first build only, and later
    /// builds use what Host.Asset already holds.
    /// </summary>
    static bool prefabsMade;

    /// <summary>
    /// The scene builders and the mode and level go in before LoadScene asks for "Game"; one frame
    /// then runs and the wait lasts until taps are open.
    /// </summary>
    public static void Start(int mode, int level)
    {
        Host.scenes["Game"] = BuildGameScene;
        // A button that loads "Menu" leaves the Game scene, and Status then reports only the scene
        // name.
        Host.scenes["Menu"] = () => { };
        MyClass.MyClass_Game_currentGameMode = mode;
        MyClass.MyClass_Game_currentChallengeLevel = level;
        SceneManager.LoadScene("Game");
        Host.Frame();
        WaitForTaps();
    }

    // Does what the token says and runs the frames that follow, then tells what the screen shows.
    public static string Do(string token)
    {
        // Kept so that, after a button press, a different controller shows that the scene was
        // built again.
        GameController before = Controller;
        if (token == "L" || token == "R")
        {
            // The tap is sent only once taps are open, or after at most five seconds of frames.
            WaitForTaps();
            if (Host.scene == "Game" && Controller != null)
            {
                // L points at a quarter of the width and R at three quarters, both at half the
                // height; with an 800-wide screen that is x 200 or 600.
                Input.mousePosition = new Vector3(Screen.width * (token == "L" ? 0.25f : 0.75f), Screen.height / 2f, 0);
                Controller.ScreenClick();
            }
            // Until the landing has opened taps again, or the round is over.
            Run(2, () => Host.scene == "Game" && !Controller.screenClickEnable && MyClass.MyClass_Game_gameState == AllGameState.Game_Playing);
        }
        else if (token.StartsWith("W") && float.TryParse(token.Substring(1), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Invariant culture means "W1.5" is always one and a half seconds; a token such as
            // "Wx" fails the parse and falls through to the button lookup.
            Run(seconds, () => true);
        }
        else if (token == "pause")
        {
            Host.Pause();
            // One frame lets the pause take effect before Status reads the screen.
            Host.Frame();
        }
        else if (typeof(GameController).GetMethod(token) is System.Reflection.MethodInfo button && Controller != null)
        {
            // Only a public method whose name matches the token exactly is found; it is called
            // with no arguments, then half a second of frames runs.
            button.Invoke(Controller, null);
            Run(0.5f, () => true);
            if (Controller != before)
            {
                WaitForTaps();                                      //the Game scene was loaded again
            }
        }
        else
        {
            // An unknown token, or any button while no controller exists, as in the Menu scene,
            // ends here without running a frame.
            return "no such button: " + token;
        }
        return Status();
    }

    /// <summary>
    /// This stops early when the scene is no longer Game, or when a controller exists with taps
    /// open.
    /// </summary>
    static void WaitForTaps() => Run(5, () => Host.scene == "Game" && (Controller == null || !Controller.screenClickEnable));

    /// <summary>
    /// The condition is checked before each frame, so a condition that is already false runs no
    /// frame. Time grows by each frame's deltaTime: 0.5 s at 0.02 per frame is at most 25 frames.
    /// </summary>
    static void Run(float seconds, Func<bool> condition)
    {
        for (float time = 0; time < seconds && condition(); time += Time.deltaTime)
        {
            Host.Frame();
        }
    }

    // One line of what the screen shows.
    public static string Status()
    {
        // Read once so that every part of the line comes from the same controller.
        GameController game = Controller;
        if (Host.scene != "Game" || game == null)
        {
            return "scene " + Host.scene;
        }
        // Hidden texts show as "-", and the best score carries no label.
        List<string> line = new List<string> { "scene Game", "score " + Shown(game.scoreText), Shown(game.bestScoreText) };
        line.Add(game.playerCombo.gameObject.activeSelf ? game.comboNumberText.text : "no combo");
        line.Add("points " + game.propertyPointsText.text);
        // Sorted by capPositionIndex, not by child order, because a high jump swaps the indices;
        // the top cap comes first, and "caps -" appears unless there are exactly two.
        Cap[] caps = Enumerable.Range(0, game.player.childCount).Select(i => game.player.GetChild(i).GetComponent<Cap>()).OrderBy(cap => cap.capPositionIndex).ToArray();
        line.Add("caps " + (caps.Length == 2 ? caps[0].capColor + "/" + caps[1].capColor : "-"));
        // With target index 3 and seven blocks, "next" is block 4 and the list after "then" holds
        // blocks 5 and 6.
        if (game.blockList.Count > game.currentTargetBlockIndex + 1)
        {
            Block next = game.blockList[game.currentTargetBlockIndex + 1];
            line.Add("next " + next.blockColor + " type " + next.blockType + ", then " + string.Join(" ", game.blockList.Skip(game.currentTargetBlockIndex + 2).Select(block => block.blockColor)));
        }
        if (game.playerFrozenLayer > 0)
        {
            line.Add("frozen " + game.playerFrozenLayer);
        }
        if (game.gradeStar.activeSelf)
        {
            // Counts the active ones among the three Star children that BuildGameScene gives
            // GradeStar.
            line.Add("stars " + Enumerable.Range(0, 3).Count(i => game.gradeStar.transform.GetChild(i).gameObject.activeSelf));
        }
        if (game.hand.activeSelf)
        {
            // LeftAndRight makes the Left child first, so child 0 is read as L and child 1 as R.
            line.Add("hand " + (game.hand.transform.GetChild(0).gameObject.activeSelf ? "L" : game.hand.transform.GetChild(1).gameObject.activeSelf ? "R" : "-"));
        }
        if (game.helpInfo.gameObject.activeSelf)
        {
            line.Add("help " + (game.helpInfo.sprite == null ? "-" : game.helpInfo.sprite.name));
        }
        List<string> open = new List<string>();
        if (game.resurgenceInterface.activeSelf)
        {
            // The remaining time is shown to one decimal with invariant formatting, so 3.46
            // becomes "3.5s", followed by the revival buttons that are showing.
            open.Add("revival " + game.resurgenceInterface.GetComponent<ResurgenceInterface>().resurgenceTimeSlider.resurgenceTimer.ToString("F1", CultureInfo.InvariantCulture) + "s"
                + (game.videoResurgenceButton.activeSelf ? " video" : "") + (game.propertyResurgenceButton.activeSelf ? " points" : ""));
        }
        AddIfOpen(open, "result", game.accountInterface);
        AddIfOpen(open, "defeat", game.challengeDefeatInterface);
        AddIfOpen(open, "win", game.challengeWinInterface);
        AddIfOpen(open, "points with rate", game.propertyInterfaceWithRate);
        AddIfOpen(open, "points", game.propertyInterfaceWithoutRate);
        AddIfOpen(open, "push", game.pushInterfaceGameobject.gameObject);
        // Unity's Instantiate adds "(Clone)" to the prefab's name, and GameObject.Find returns
        // only active objects, so this shows while the introduction is up; when it is absent, null
        // counts as closed.
        AddIfOpen(open, "ice introduce", GameObject.Find("IceIntroduce(Clone)"));
        AddIfOpen(open, "player crushed", game.playerCrush);
        line.Add("open " + (open.Count == 0 ? "-" : string.Join(", ", open)));
        return string.Join(" | ", line);
    }

    static string Shown(Text text) => text.gameObject.activeSelf ? text.text : "-";

    /// <summary>
    /// A panel that is null counts as closed, which lets Find results be passed straight in.
    /// </summary>
    static void AddIfOpen(List<string> open, string name, GameObject panel)
    {
        if (panel != null && panel.activeSelf)
        {
            open.Add(name);
        }
    }

    // The Game scene, as the scene file holds it. MusicPlayer and SoundPlayer outlive a scene load.
    static void BuildGameScene()
    {
        if (!prefabsMade)
        {
            MakePrefabs();
            prefabsMade = true;
        }
        // Created only when absent and kept across loads, so building the scene again does not
        // duplicate them.
        foreach (string name in new[] { "MusicPlayer", "SoundPlayer" })
        {
            if (GameObject.Find(name) == null)
            {
                GameObject audioPlayer = New(name, null);
                audioPlayer.AddComponent<AudioSource>();
                Object.DontDestroyOnLoad(audioPlayer);
            }
        }
        New("Main Camera", null).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        GameController game = New("GameController", null).AddComponent<GameController>();
        // The column starts empty; the five colours are given as they stand.
        game.blockList = new List<Block>();
        game.blockColors = new[] { new Color(0.91f, 0.3f, 0.24f), new Color(0.2f, 0.6f, 0.86f), new Color(0.95f, 0.77f, 0.06f), new Color(0.18f, 0.8f, 0.44f), new Color(0.61f, 0.35f, 0.71f) };
        game.treePool = Scaled("TreePool");
        game.blockPool = Scaled("BlockPool");
        game.player = Scaled("Player");
        Transform canvas = game.uiCanvas = New("UICanvas", null).transform;
        // Score and best score start hidden, so Status shows "-" for them until the game turns
        // them on, while the points text starts visible.
        game.scoreText = New("ScoreText", canvas, false).AddComponent<Text>();
        game.bestScoreText = New("BestScoreText", canvas, false).AddComponent<Text>();
        game.propertyPointsText = New("PropertyPointsText", canvas).AddComponent<Text>();
        game.playerCombo = New("PlayerCombo", canvas, false).AddComponent<Animator>();
        // A child of PlayerCombo, so it hides along with it.
        game.comboNumberText = New("ComboNumberText", game.playerCombo.transform).AddComponent<Text>();
        game.helpImage = New("HelpImage", canvas, false).AddComponent<Animator>();
        game.helpInfo = New("HelpInfo", canvas, false).AddComponent<Image>();
        game.hand = LeftAndRight("Hand", canvas);
        game.handMask = LeftAndRight("HandMask", canvas);
        game.gradeStar = New("GradeStar", canvas, false);
        game.gradeStar.AddComponent<GradeStar>();
        for (int i = 0; i < 3; i++)
        {
            New("Star", game.gradeStar.transform);
        }
        // Made outside the canvas and left inactive until a crush shows it.
        game.playerCrush = New("PlayerCrush", null, false);
        game.resurgenceInterface = Panel<ResurgenceInterface>("ResurgenceInterface", canvas);
        // As a child of the revival panel, its OnEnable runs on each opening and resets the
        // count-down.
        game.resurgenceInterface.GetComponent<ResurgenceInterface>().resurgenceTimeSlider = New("ResurgenceTimeSlider", game.resurgenceInterface.transform).AddComponent<ResurgenceTimeSlider>();
        game.videoResurgenceButton = New("VideoResurgenceButton", game.resurgenceInterface.transform);
        game.propertyResurgenceButton = New("PropertyResurgenceButton", game.resurgenceInterface.transform);
        game.accountInterface = Panel<AccountInterface>("AccountInterface", canvas);
        game.challengeDefeatInterface = Panel<ChallengeDefeatInterface>("ChallengeDefeatInterface", canvas);
        game.challengeWinInterface = Panel<ChallengeWinInterface>("ChallengeWinInterface", canvas);
        game.propertyInterfaceWithRate = Panel<PropertyInterface>("PropertyInterfaceWithRate", canvas);
        game.propertyInterfaceWithoutRate = Panel<PropertyInterface>("PropertyInterfaceWithoutRate", canvas);
        // Only the component is kept, so Status goes back through its gameObject.
        game.pushInterfaceGameobject = Panel<PushInterFace>("PushInterface", canvas).GetComponent<PushInterFace>();
        New("FadeCanvas", null).AddComponent<FadeInOut>();
    }

    // The prefabs that the scripts load and use; any other path loads a blank placeholder.
    static void MakePrefabs()
    {
        // Block.RefreshBlockSprite turns on child blockType − 1, so type 3 shows Overlay3, at
        // index 2, and type 0 shows none of the six.
        GameObject block = New("Block", null);
        block.AddComponent<Image>();
        block.AddComponent<Block>();
        for (int type = 1; type <= 6; type++)
        {
            New("Overlay" + type, block.transform).AddComponent<Image>();
        }
        Host.Asset("Prefab/Block", block);
        GameObject cap = New("Cap", null);
        cap.AddComponent<Image>();
        cap.AddComponent<Cap>();
        Host.Asset("Prefab/Cap", cap);
        GameObject ice = New("Ice", null);
        ice.AddComponent<Image>();
        Host.Asset("Prefab/Ice", ice);
        GameObject stainer = New("Stainer", null);
        stainer.AddComponent<ParticleSystem>();
        Host.Asset("Prefab/Stainer", stainer);
        // The introductions are stored inactive, so copies of them start hidden.
        foreach (string introduce in new[] { "StainerIntroduce", "SpikeIntroduce", "MoverIntroduce", "IceIntroduce" })
        {
            Host.Asset("Prefab/" + introduce, New(introduce, null, false));
        }
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the default local transform under the parent;
    /// a null parent leaves the object at the root.
    /// </summary>
    static GameObject New(string name, Transform parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        gameObject.SetActive(active);
        return gameObject;
    }

    // The block pool, tree pool and player are scaled 0.01, the factor GameController uses.
    static Transform Scaled(string name)
    {
        Transform transform = New(name, null).transform;
        transform.localScale = 0.01f * Vector3.one;
        return transform;
    }

    /// <summary>
    /// The pair starts hidden while its two children start active, so showing the pair shows both
    /// sides unless one is turned off.
    /// </summary>
    static GameObject LeftAndRight(string name, Transform canvas)
    {
        GameObject pair = New(name, canvas, false);
        New(name + "Left", pair.transform);
        New(name + "Right", pair.transform);
        return pair;
    }

    /// <summary>
    /// Panels start inactive, so their script's OnEnable, which opens their buttons, runs only when
    /// the game shows them.
    /// </summary>
    static GameObject Panel<T>(string name, Transform canvas) where T : MonoBehaviour, new()
    {
        GameObject panel = New(name, canvas, false);
        panel.AddComponent<Animator>();
        panel.AddComponent<T>();
        return panel;
    }
}
