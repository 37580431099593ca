/*
 * Runs one play session of the block-jumping scene for four modes chosen by
 * MyClass_Game_currentGameMode (0 endless, 1 level, 2 climbing, 3 tutorial, per the in-code
 * notes), keeping score, combos, records and the end-of-run screens. Start drops an initial column
 * of blocks one at a time, then BlockInitEnd creates the player's two caps and opens input. Each
 * accepted tap in ScreenClick either chips the ice off the player or launches both caps toward the
 * next block. PlayerJumpEnd then advances currentTargetBlockIndex, applies the landed block's
 * effect, adds a new block at the top and judges the colour match, while PlayerStayTimeOut is the
 * timeout loss path. Both losses go through GameDefeat, and wins go through ChallengeWin or
 * TutorialWin. The methods share blockList, currentTargetBlockIndex,
 * lastBlockStandardLocalPosition, the two active colours and many static MyClass fields that
 * outlive scene reloads, and the remaining public methods are button handlers gated by
 * per-interface click flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Public object fields are serialized and assigned in the scene; public methods not called inside
/// this class are entry points for other scripts and UI buttons.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; being static, each load of the scene replaces it, and other scripts reach the
    /// live game through it.
    /// </summary>
    public static GameController Instance;
    /// <summary>
    /// Parent for trees taken from TreePool; CreatTree places them in this transform's local space.
    /// </summary>
    public Transform treePool;
    /// <summary>
    /// Parent for every block; block positions in this class are local to it, and the code treats
    /// 0.01 times such a local position as the matching world position when tweening.
    /// </summary>
    public Transform blockPool;
    /// <summary>
    /// Holds the two caps as children 0 and 1, because CreatCap sets those sibling indexes; hidden
    /// by PlayerDefeatCrush.
    /// </summary>
    public Transform player;
    public GameObject gradeStar;
    public Text scoreText;
    public Text bestScoreText;
    public Text propertyPointsText;
    public Text comboNumberText;
    public Transform uiCanvas;
    /// <summary>
    /// Breakage effect shown in place of the player when a landing fails the colour check.
    /// </summary>
    public GameObject playerCrush;
    /// <summary>
    /// Combo display; RefreshCombo fires ComboStart, and ComboEnd is fired only while its object is
    /// active.
    /// </summary>
    public Animator playerCombo;
    public Animator helpImage;
    public Image helpInfo;
    /// <summary>
    /// hand and handMask each need two children, indexed 0 and 1 by the tutorial click answer in
    /// GetClickAnswer.
    /// </summary>
    public GameObject hand;
    public GameObject handMask;
    /// <summary>
    /// Shown by GameDefeat in mode 0 on a loss before any revival has been used.
    /// </summary>
    public GameObject resurgenceInterface;
    public GameObject accountInterface;
    public GameObject challengeDefeatInterface;
    public GameObject challengeWinInterface;
    public GameObject propertyInterfaceWithRate;
    public GameObject propertyInterfaceWithoutRate;
    /// <summary>
    /// Overwritten by PropertyResurgenceButtonClick with one of the two variants above before being
    /// shown, then animated out by the property-interface buttons.
    /// </summary>
    public GameObject propertyInterface;
    public GameObject videoResurgenceButton;
    public GameObject propertyResurgenceButton;

    /// <summary>
    /// Every block created in this session, in creation order: CreatBlock appends one entry per
    /// call and nothing here removes any, so an index names the same block for the whole run and
    /// currentTargetBlockIndex + 1 is the block to jump to next.
    /// </summary>
    public List<Block> blockList;
    /// <summary>
    /// Indexed by a block's colour number (0 to 4) to tint the dye particle.
    /// </summary>
    public Color[] blockColors;

    /// <summary>
    /// Cleared by every RefreshScore call and set only when the score reaches the stored best;
    /// GameDefeat reads it to report the record and pick the end sound.
    /// </summary>
    public bool newScoreEnable;
    /// <summary>
    /// Gates ScreenClick; false while the opening blocks drop, during each jump and after a loss or
    /// win, and set true by BlockInitEnd and after each good landing that does not end the run.
    /// </summary>
    public bool screenClickEnable;
    /// <summary>
    /// Each of these flags gates the buttons of one interface; the code here sets it false when
    /// that interface opens, and handlers that switch scene clear it first so repeated taps switch
    /// only once.
    /// </summary>
    public bool accountInterfaceClickEnable;
    public bool challengeDefeatInterfaceClickEnable;
    public bool challengeWinInterfaceClickEnable;
    public bool resurgenceInterfaceClickEnable;
    public bool propertyInterfaceClickEnable;

    public int playerJumpMode;                                      //玩家跳跃模式，0低跳，1高跳
    public int currentTargetBlockIndex;                             //玩家目标方块序号
    /// <summary>
    /// Read only in ScreenClick: a positive value while standing on a type 2 block makes the caps
    /// jump in place instead of moving to the next block.
    /// </summary>
    public int capJumpPositionState;                                //帽子与移动方块之间的位置状态
    /// <summary>
    /// Set to 2 on landing on a type 4 block; each tap in ScreenClick removes one layer instead of
    /// jumping, so two extra taps are needed.
    /// </summary>
    public int playerFrozenLayer;                                   //玩家冰冻层数，//NoFrozen//OneFrozen//TwoFrozen
    /// <summary>
    /// Grows on each matching landing and returns to 0 after a slow jump, a loss or a win.
    /// </summary>
    public int comboNumber;                                         //玩家当前连击数
    /// <summary>
    /// Counts combos broken by slow jumps; ChallengeWin turns it into the star grade.
    /// </summary>
    public int comboStopNumber;                                     //连击中断次数
    /// <summary>
    /// 0 when a landing fails the colour check, 1 when the stay timer runs out.
    /// </summary>
    public int playerDeathType;

    /// <summary>
    /// Fetched in BlockInitEnd and null until then, which is why ScreenClick must stay closed
    /// through screenClickEnable until that point.
    /// </summary>
    private Cap playerCap0;                                         //玩家第一个帽子
    private Cap playerCap1;                                         //玩家第二个帽子

    /// <summary>
    /// Starts at the scene camera's position and is recomputed for each jump that moves to the next
    /// block.
    /// </summary>
    private Vector3 gameCameraPosition;                             //游戏本地坐标系下相机位置
    /// <summary>
    /// Resting local position of the newest block; each new block is placed by offsetting from it,
    /// so it is updated after every placement.
    /// </summary>
    private Vector3 lastBlockStandardLocalPosition;                 //上一个方块的标准本地位置

    /// <summary>
    /// Counts blocks since the last type 1 block; CreatBlock increments it, and DynamicCreatBlock
    /// resets it to 0 when it emits a type 1 block.
    /// </summary>
    private int periodicBlockNumber;                                //周期方块序号，用于生成方块
    /// <summary>
    /// Number of blocks created this session; it also selects the next pair in preset level and
    /// tutorial rows and drives tree rows and type 5 spacing.
    /// </summary>
    private int totalBlockNumber;                                   //总方块序号，同样用于生成方块
    private int[] blockColorArray = { 0, 1, 2, 3, 4 };              //方块可用的5种颜色
    /// <summary>
    /// The two colours ordinary blocks are currently drawn from; a type 1 block replaces one of
    /// them.
    /// </summary>
    private int[] activeBlockColor = new int[2];                    //记录两个工作色号
    /// <summary>
    /// Per slot, how many blocks of that colour the current period has produced, used to limit long
    /// runs of one colour.
    /// </summary>
    private int[] activeBlockNumber = new int[2];                   //记录两个工作色已生成的方块数
    /// <summary>
    /// True once a type 2, 3 or 4 block has appeared in the current period in mode 0, so at most
    /// one such block comes between two type 1 blocks.
    /// </summary>
    private bool particularBlockActived;

    private int resurgenceStartScore;                               //复活开局时的起始分数
    /// <summary>
    /// Stars for the current level, 0 to 3; reset to 3 in Start, then set by ChallengeWin or to 0
    /// on a loss.
    /// </summary>
    public int challengeGrade = 3;                                  //闯关状态分数星星

    public PushInterFace pushInterfaceGameobject;                   //推送界面

    /// <summary>
    /// Ice overlay created on landing on a type 4 block and parented under cap 1 (player child 1);
    /// ScreenClick swaps its sprite and then destroys it as layers break.
    /// </summary>
    private GameObject tempIce;                                     //冰块局部表示
    /// <summary>
    /// These four panels exist only in tutorial mode, and of them only tempIceIntroduce is ever
    /// shown by this class.
    /// </summary>
    private GameObject tempStainerIntroduce;                        //染色方块说明
    private GameObject tempMoverIntroduce;                          //移动方块说明
    private GameObject tempSpikeIntroduce;                          //尖刺方块说明
    private GameObject tempIceIntroduce;                            //冰块方块说明

    AudioSource musicPlayer;                                        //游戏背景音乐
    AudioSource soundPlayer;                                        //游戏音效

    //模块操作/////////////////////////////////////////////////////////////////////

    private void Awake()
    {
        // Runs before Start, so Instance and both audio sources are ready before the first block
        // is made.
        Application.targetFrameRate = 100;                          //设置目标帧率
        Input.multiTouchEnabled = false;                            //关闭多点触控
        Instance = this;
        // Looked up by object name, so the scene must contain objects named MusicPlayer and
        // SoundPlayer that carry AudioSource components.
        musicPlayer = GameObject.Find("MusicPlayer").GetComponent<AudioSource>();
        soundPlayer = GameObject.Find("SoundPlayer").GetComponent<AudioSource>();
        // Music is started only when not already playing, so a running track is not restarted.
        if(!musicPlayer.isPlaying)
        {
            MyClass.AudioPlay (musicPlayer,MyClass.MyClass_Game_musicEnable);
        }
        // The tutorial panels are placed at sibling indexes 6 to 9 of the canvas to fix their draw
        // order among its children; SetParent with false keeps each prefab's local layout.
        if (MyClass.MyClass_Game_currentGameMode == 3)
        {
            tempStainerIntroduce = Instantiate(Resources.Load<GameObject>("Prefab/StainerIntroduce"), Vector3.zero, Quaternion.identity);
            tempStainerIntroduce.transform.SetParent(uiCanvas, false);
            tempStainerIntroduce.transform.SetSiblingIndex(6);
            tempSpikeIntroduce = Instantiate(Resources.Load<GameObject>("Prefab/SpikeIntroduce"), Vector3.zero, Quaternion.identity);
            tempSpikeIntroduce.transform.SetParent(uiCanvas, false);
            tempSpikeIntroduce.transform.SetSiblingIndex(7);
            tempMoverIntroduce = Instantiate(Resources.Load<GameObject>("Prefab/MoverIntroduce"), Vector3.zero, Quaternion.identity);
            tempMoverIntroduce.transform.SetParent(uiCanvas, false);
            tempMoverIntroduce.transform.SetSiblingIndex(8);
            tempIceIntroduce = Instantiate(Resources.Load<GameObject>("Prefab/IceIntroduce"), Vector3.zero, Quaternion.identity);
            tempIceIntroduce.transform.SetParent(uiCanvas, false);
            tempIceIntroduce.transform.SetSiblingIndex(9);
        }
    }

    /// <summary>
    /// A coroutine so the opening blocks can be released 0.08 s apart; input stays blocked until
    /// BlockInitEnd runs at its end.
    /// </summary>
    private IEnumerator Start()
    {
        int i = 0;                                                  //for循环计数器
        SdkToU3d.TrackPageBeginWithName("Game");                                         //页面统计开始
        // Marked as playing here; OnApplicationPause reads this state, and the loss and win paths
        // change it.
        MyClass.MyClass_Game_gameState = AllGameState.Game_Playing;                      //游戏状态初始化
        // Starting camera position, replaced on the first jump to the next block.
        gameCameraPosition = Camera.main.transform.position;                             //获取相机位置初始值
        periodicBlockNumber = 0;                                                        //自定义方块序号清零
        totalBlockNumber = 0;                                                           //总方块序号清零用于方块排序
        comboNumber = 0;                                                                //初始化互动次数，是每个模式都有的数字
        comboStopNumber = 0;                                                            //初始化不互动次数

        // Shows the stored point count, clamped to the maximum and saved again.
        RefreshPropertyPoints();                                                        //获取属性点数量，相关道具

        // Each mode branch sets up its counters and creates block 0 at
        // MyClass_Game_firstBlockLocalPosition without a drop animation.
        if (MyClass.MyClass_Game_currentGameMode == 0)                                     //停不下来
        {
            // Counts the block the player starts on, so it begins at 1.
            MyClass.MyClass_Game_correctBlockNumber = 1;                                 //当前有效方块数清零
            scoreText.gameObject.SetActive(true);                                       //计分器开启
            bestScoreText.gameObject.SetActive(true);                                   //历史最高分开启
            // resurgenceState 0 is a fresh run; otherwise the score carries over and the active
            // colours come from the cap colours GameDefeat saved, so the rebuilt column matches
            // the revived caps.
            if (MyClass.MyClass_Game_resurgenceState == 0)                                //新开局
            {
                MyClass.MyClass_Game_score = 0;                                          //玩家得分清零
                MyClass.MyClass_Game_localBestCombos = 0;                                //局部最佳连击数
                activeBlockColor[0] = 0;                                                //初始化工作色1
                activeBlockColor[1] = 1;                                                //初始化工作色2
            }
            else                                                                    //复活开局
            {
                resurgenceStartScore = MyClass.MyClass_Game_score;                       //获取当前分数
                activeBlockColor[0] = MyClass.MyClass_Game_playerDieColor[0];            //最后工作色与帽子色一致
                activeBlockColor[1] = MyClass.MyClass_Game_playerDieColor[1];            //最后工作色与帽子色一致
            }
            CreatBlock(MyClass.MyClass_Game_firstBlockLocalPosition, 0, activeBlockColor[0]);  //生成第一个方块，参考本地坐标
        }

        // Level rows hold one pair per block: element 2k is the colour and 2k+1 the type of block
        // k, so a row of length L describes L/2 blocks.
        if (MyClass.MyClass_Game_currentGameMode == 1)                                     //闯关
        {
            MyClass.MyClass_Game_correctBlockNumber = 1;                                 //当前有效方块数清零
            MyClass.MyClass_Game_score = 0;                                              //重置分数用于在星星里计数
            gradeStar.SetActive(true);
            challengeGrade = 3;                                                         //三颗星星
            CreatBlock(                                                                 //生成第一个方块，参考本地坐标
                MyClass.MyClass_Game_firstBlockLocalPosition,
                MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel][1],
                MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel][0]
                );
        }

        if (MyClass.MyClass_Game_currentGameMode == 2)                                     //登山
        {
            MyClass.MyClass_Game_correctBlockNumber = 1;                                 //当前有效方块数清零
            scoreText.gameObject.SetActive(true);                                       //计分器开启
            bestScoreText.gameObject.SetActive(true);                                   //历史最高分开启
            MyClass.MyClass_Game_score = 0;                                              //玩家得分清零
            MyClass.MyClass_Game_localBestCombos = 0;                                    //局部最佳连击数
            activeBlockColor[0] = 0;                                                    //初始化工作色1
            // Random.Range(0,100) % 4 + 1 gives 1 to 4 and never 0, so the two starting colours
            // always differ; e.g. a roll of 58 gives 58 % 4 + 1 = 3.
            activeBlockColor[1] = Random.Range(0, 100) % 4 + 1;                         //初始化工作色2
            CreatBlock(MyClass.MyClass_Game_firstBlockLocalPosition, 0, activeBlockColor[0]);//生成第一个方块，参考本地坐标
        }

        if (MyClass.MyClass_Game_currentGameMode == 3)                                     //教程
        {
            // Saved to PlayerPrefs at once, so the tutorial counts as seen even if the run is
            // abandoned.
            MyClass.MyClass_Game_firstPlay = 0;                                             //完成首次游玩教程模式
            PlayerPrefs.SetInt("firstPlay", MyClass.MyClass_Game_firstPlay);               //存储是否为首次游玩教程状态
            CreatBlock(                                                                 //生成第一个方块，参考本地坐标
                MyClass.MyClass_Game_firstBlockLocalPosition,
                MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState][1],
                MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState][0]
                );
        }

        // On a revival this shows the carried-over score; on a fresh run it shows 0.
        RefreshScore();                                                                 //刷新分数
        // Block 0 is the only block so far, so it becomes the reference for placing the next one.
        lastBlockStandardLocalPosition = blockList[blockList.Count - 1].transform.localPosition;//以最后一个方块为标准位置
        // Creates blocks 1 to fixedBlockNumber − 1; i doubles as the block number within level and
        // tutorial rows.
        for (i = 1; i < MyClass.MyClass_Game_fixedBlockNumber; i++)
        {
            // 0 or 1, selecting one of the two offsets in MyClass_Game_blockSpace.
            int targetBlockPositionIndex = Random.Range(0, 1000) % 2;                    //方块生成区块位置，参考区块位置判断，参考区块不能是蘑菇方块
            Vector3 targetBlockLocalPosition;                                           //目标方块本地位置
            // Above a type 2 block the next block is stacked straight up 144 units instead of
            // using a side offset.
            if (blockList[i - 1].blockType == 2)
            {
                targetBlockLocalPosition = lastBlockStandardLocalPosition + 144 * Vector3.up;//根据参考区块位置判断方块生成区块位置
            }
            else
            {
                targetBlockLocalPosition = lastBlockStandardLocalPosition +          //根据参考区块位置判断方块生成区块位置
                    MyClass.MyClass_Game_blockSpace[targetBlockPositionIndex];
            }

            // Keeps the column near the player: if the candidate's x is more than 300 units from
            // the block the player stands on (block 0 during Start), the other offset is used
            // without a second check; e.g. a candidate at x 350 with the player's block at x 0 is
            // swapped.
            if (Mathf.Abs(targetBlockLocalPosition.x -
                blockList[currentTargetBlockIndex].transform.localPosition.x) > 300)
            {
                targetBlockPositionIndex = 1 - targetBlockPositionIndex;
                targetBlockLocalPosition =                                                  //根据参考区块位置判断方块生成区块位置
                    lastBlockStandardLocalPosition + MyClass.MyClass_Game_blockSpace[targetBlockPositionIndex];
            }
            lastBlockStandardLocalPosition = targetBlockLocalPosition;                  //存储新的标准块位置

            // New blocks are created 300 units above their resting spot and dropped by the tween
            // below; modes 0 and 2 use type 0 and a random active colour.
            if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 2)                      //停不下来和登山模式
            {
                CreatBlock(                                                             //在目标位置上方生成方块
                    targetBlockLocalPosition + 300 * Vector3.up,
                    0,
                    activeBlockColor[Random.Range(0, 1000) % 2]
                    );
            }
            // Pair i of the level row supplies this block's colour and type.
            if (MyClass.MyClass_Game_currentGameMode == 1)                                 //闯关模式
            {
                CreatBlock(                                                             //在目标位置上方生成方块
                    targetBlockLocalPosition + 300 * Vector3.up,
                    MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel][2 * i + 1],
                    MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel][2 * i]
                    );
            }
            if (MyClass.MyClass_Game_currentGameMode == 3)                                 //教程模式
            {
                CreatBlock(                                                             //在目标位置上方生成方块
                    targetBlockLocalPosition + 300 * Vector3.up,
                    MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState][2 * i + 1],
                    MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState][2 * i]
                    );
            }

            // Drops the newest block to its resting spot over 0.5 s with ease-in, using 0.01 times
            // its local position as the world target.
            iTween.MoveTo(blockList[blockList.Count - 1].gameObject,
                iTween.Hash("position", 0.01f * targetBlockLocalPosition,
                                "time", 0.5f,
                                "easetype", iTween.EaseType.easeInQuad)
                                );          //全新方块下落动画

            // Tested on the count after creation, so rows follow blocks 3, 6, 9 and so on;
            // CreatTree may still place no tree.
            if (totalBlockNumber % 3 == 0)
            {
                CreatTree(targetBlockLocalPosition);                               //每三个方块生成一排树
            }
            // Staggers the blocks, so the loop takes about 0.08 s per extra block.
            yield return new WaitForSeconds(0.08f);                                         //等待0.08秒挤入下一个方块
        }
        // Called right after the last block is created, while its 0.5 s drop tween may still be
        // running.
        BlockInitEnd();                                                             //所有方块下落完成后启动游戏循环事件
    }

    /// <summary>
    /// Closes the page tracking opened in Start.
    /// </summary>
    private void OnDisable()
    {
        SdkToU3d.TrackPageEndWithName("Game");
    }

    /// <summary>
    /// Shows the push interface only if the pause happens mid-run, then closes page tracking.
    /// </summary>
    private void OnApplicationPause()                                                   //游戏中暂停时显示推送界面
    {
        if (MyClass.MyClass_Game_gameState == AllGameState.Game_Playing)
        {
            pushInterfaceGameobject.gameObject.SetActive(true);
        }
        SdkToU3d.TrackPageEndWithName("Game");
    }

    //自定义方法////////////////////////////////////////////////////////////////////

    private void BlockInitEnd()
    {
        // Starts play: the starting block's stay timer begins counting before the caps exist.
        blockList[currentTargetBlockIndex].playerStayTimerEnable = true;                //开始停滞
        // Cap 0 gets the first active colour and cap 1 the second; since block 0 was made in
        // activeBlockColor[0], cap 0 starts matched.
        if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 2)
        {
            CreatCap(currentTargetBlockIndex, 0, MyClass.MyClass_Game_currentPlayerType, activeBlockColor[0]);         //生成由索引决定的当前玩家色
            CreatCap(currentTargetBlockIndex, 1, MyClass.MyClass_Game_currentPlayerType, activeBlockColor[1]);     //生成由索引决定的当前玩家色
        }
        // In level mode the caps take the colours of blocks 0 and 1 from the level row (elements 0
        // and 2).
        if (MyClass.MyClass_Game_currentGameMode == 1)
        {
            CreatCap(currentTargetBlockIndex, 0, MyClass.MyClass_Game_currentPlayerType, MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel][0]);         //生成由索引决定的当前玩家色
            CreatCap(currentTargetBlockIndex, 1, MyClass.MyClass_Game_currentPlayerType, MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel][2]);         //生成由索引决定的当前玩家色
        }
        // Tutorial stages use preset cap colour numbers chosen by tutorialState.
        if (MyClass.MyClass_Game_currentGameMode == 3)
        {
            if (MyClass.MyClass_Game_tutorialState == 0)
            {
                CreatCap(currentTargetBlockIndex, 0, MyClass.MyClass_Game_currentPlayerType, 1);
                CreatCap(currentTargetBlockIndex, 1, MyClass.MyClass_Game_currentPlayerType, 0);
            }
            if (MyClass.MyClass_Game_tutorialState == 1)
            {
                CreatCap(currentTargetBlockIndex, 0, MyClass.MyClass_Game_currentPlayerType, 0);
                CreatCap(currentTargetBlockIndex, 1, MyClass.MyClass_Game_currentPlayerType, 3);
            }
            if (MyClass.MyClass_Game_tutorialState == 2)
            {
                CreatCap(currentTargetBlockIndex, 0, MyClass.MyClass_Game_currentPlayerType, 0);
                CreatCap(currentTargetBlockIndex, 1, MyClass.MyClass_Game_currentPlayerType, 3);
            }
        }

        // GetChild(0) and GetChild(1) find the caps because CreatCap placed each at the sibling
        // index equal to its position index.
        playerCap0 = player.GetChild(0).GetComponent<Cap>();                            //读取玩家组件中主帽组件，以便后面实时改

        playerCap1 = player.GetChild(1).GetComponent<Cap>();                            //读取玩家组件中副帽组件，以便后面实时改
        // Faces both caps toward the next block: no rotation if it is at or to the right,
        // otherwise turned 180 degrees about the y axis; this needs at least two blocks in
        // blockList.
        if (blockList[currentTargetBlockIndex + 1].transform.position.x >=       //决定玩家方向
            blockList[currentTargetBlockIndex].transform.position.x)
        {
            playerCap0.transform.rotation = Quaternion.Euler(Vector3.zero);
            playerCap1.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        else
        {
            playerCap0.transform.rotation = Quaternion.Euler(Vector3.up * 180);
            playerCap1.transform.rotation = Quaternion.Euler(Vector3.up * 180);

        }

        // The help animation shows only while the score is below 2; RefreshScore fires its end
        // trigger when the score reaches 2.
        if (MyClass.MyClass_Game_score < 2)
        {
            helpImage.gameObject.SetActive(true);                                       //引导图片开启，包括动画
        }
        else
        {
            helpImage.gameObject.SetActive(false);                                      //引导图片关闭，包括动画
        }

        // The tutorial also shows the text and the pointing hand and points the hand at the side
        // of the expected tap.
        if (MyClass.MyClass_Game_currentGameMode == 3)                                     //教程模式
        {
            helpInfo.gameObject.SetActive(true);                                        //文字显示
            hand.SetActive(true);                                                       //手显示
            handMask.SetActive(true);                                                   //手动画显示
            GetClickAnswer();                                                           //获取正确点击结果
        }

        // Opened last so no tap can reach ScreenClick before playerCap0 and playerCap1 are set.
        screenClickEnable = true;                                                       //方块生成与玩家下落完成后恢复玩家输入
    }

    /// <summary>
    /// Handles each screen tap. The vibration runs on every call even when the tap is ignored; with
    /// input open, ice layers are broken first, and only a tap with no ice left starts a jump.
    /// </summary>
    public void ScreenClick()
    {
        SdkToU3d.MobileVibrate();
        if (screenClickEnable)//阻止提前点击
        {
            // First ice tap: plays the crack sound, shakes the player, swaps the overlay under cap
            // 1 to the cracked sprite and emits particles; they are made before the decrement so
            // CreatIceBreakParticle still sees layer 2 and uses the upper height.
            if (playerFrozenLayer == 2)//冰冻两层破碎一层，破碎后音效反馈，后缓冲动画，顺便生成碎裂颗粒
            {
                MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/BreakIce01"), MyClass.MyClass_Game_soundEnable);
                iTween.ShakePosition(player.gameObject, iTween.Hash("x", 0.1f, "time", 0.3f));
                player.GetChild(1).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("IceSprite/IceBreak");
                CreatIceBreakParticle();
                playerFrozenLayer--;
            }
            else if (playerFrozenLayer == 1)//冰冻1层摧毁一层，摧毁后音效反馈，后缓冲动画，顺便生成碎裂颗粒
            {
                MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/BreakIce02"), MyClass.MyClass_Game_soundEnable);
                iTween.ShakePosition(player.gameObject, iTween.Hash("x", 0.1f, "time", 0.3f));
                Destroy(player.GetChild(1).GetChild(0).gameObject);
                CreatIceBreakParticle();
                playerFrozenLayer--;

                // Refreshes the tutorial hand now that the ice is gone.
                if (MyClass.MyClass_Game_currentGameMode == 3)                             //教程模式
                {
                    GetClickAnswer();                                                   //获取正确点击结果
                }
            }
            else
            {
                // Input closes for the jump, and the current block's timers, movement and spike
                // check stop so it cannot time out or move the caps mid-jump; PlayerJumpEnd
                // reopens input after a good landing.
                screenClickEnable = false;                                              //屏幕有效点击后关闭接下来的屏幕点击
                blockList[currentTargetBlockIndex].playerStayTimerEnable = false;                      //玩家停留间隔计数器关闭
                blockList[currentTargetBlockIndex].blockShakeTimerEnable = false;                      //方块震动计数器关闭
                blockList[currentTargetBlockIndex].blockMoveEnable = false;                            //方块移动关闭
                blockList[currentTargetBlockIndex].spineDetectEnable = false;                          //尖刺方块尖刺检测关闭
                playerCap0.capMoveEnable = false;                                       //第一个帽子移动停止
                playerCap1.capMoveEnable = false;                                       //第二个帽子移动停止

                //生成跳跃音效
                if (blockList[currentTargetBlockIndex].playerStayTimer > MyClass.MyClass_Game_comboTimeThreshold)//停留超过连击时间阈值时
                {
                    // A jump after playerStayTimer passes comboTimeThreshold is slow: it breaks
                    // any running combo, counts one combo stop and lets modes 0 and 2 record the
                    // best combo before comboNumber is cleared; a quick jump keeps the combo and
                    // plays the combo sound.
                    MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/JumpNormal"), MyClass.MyClass_Game_soundEnable);  //播放停留
                    if (comboNumber >= 1)                            //有连击时
                    {
                        if (playerCombo.gameObject.activeSelf)
                        {
                            playerCombo.SetTrigger("ComboEnd");        //连击结束
                        }
                        comboStopNumber++;

                        if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 2)
                        {
                            RefreshBestCombos();                       //刷新最佳连击数
                        }

                        // In level mode the star display is rechecked after each break.
                        if (MyClass.MyClass_Game_currentGameMode == 1)         //闯关模式
                        {
                            gradeStar.GetComponent<GradeStar>().GradeStarDetect();//检测星星数量
                        }
                    }
                    // Reset only on a slow jump; PlayerJumpEnd adds one on each good landing.
                    comboNumber = 0;                                //连击清零
                }
                else
                {
                    MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/JumpCombo"), MyClass.MyClass_Game_soundEnable);    //播放连击
                }

                //人物跳跃，决定跳跃高度，速度，生成帽子动画

                //重定向屏幕坐标到一般视坐标
                Vector3 mousePosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                // The tap's viewport x (0 at the left edge, 1 at the right) picks the jump: x ≤
                // 0.5 is low, anything larger is high. On a type 2 block with a positive
                // capJumpPositionState the caps jump in place through CapMoveJump and the camera
                // stays put.
                if (blockList[currentTargetBlockIndex].blockType == 2 && capJumpPositionState > 0)//移动方块跳跃方式，移动方块不降落，帽子优先跳到移动方块上
                {
                    if (mousePosition.x <= 0.5f)
                    {
                        playerJumpMode = 0;                                                 //低跳跃处理
                        // Low jump: 0.3 s period with acceleration 60 for both caps.
                        playerCap0.capMoveJumpPeriod = 0.3f;
                        playerCap0.capMoveJumpAcceleration = 60;
                        playerCap1.capMoveJumpPeriod = 0.3f;
                        playerCap1.capMoveJumpAcceleration = 60;
                        playerCap0.CapMoveJump();
                        playerCap1.CapMoveJump();
                    }
                    else
                    {
                        // High jump: 0.15 s period with acceleration 180, started only on the cap
                        // whose capPositionIndex is 1.
                        playerJumpMode = 1;                                                 //高跳跃处理
                        playerCap0.capMoveJumpPeriod = 0.15f;
                        playerCap0.capMoveJumpAcceleration = 180;
                        playerCap1.capMoveJumpPeriod = 0.15f;
                        playerCap1.capMoveJumpAcceleration = 180;
                        if (playerCap0.capPositionIndex == 1)
                        {
                            playerCap0.CapMoveJump();
                        }
                        if (playerCap1.capPositionIndex == 1)
                        {
                            playerCap1.CapMoveJump();
                        }
                    }
                }
                else
                {
                    // The camera is aimed so the next block appears where block 0 started: the
                    // block's world position minus 0.01 × firstBlockLocalPosition, with z pinned
                    // at −10, tweened over 0.3 s.
                    gameCameraPosition = blockList[currentTargetBlockIndex + 1].transform.position - 0.01f * MyClass.MyClass_Game_firstBlockLocalPosition;//跳动方块位置和全局位置运算相机位置
                    gameCameraPosition.z = -10;
                    iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", gameCameraPosition,
                                "time", 0.3f, "easetype", iTween.EaseType.easeOutSine));          //本地坐标大将相机参考点转移到跳动方块位置        
                    // Low jump: each cap lands on the slot of the next block matching its own
                    // capPositionIndex, so the caps keep their order.
                    if (mousePosition.x <= 0.5f)
                    {
                        playerJumpMode = 0;                                                 //低跳跃处理
                        playerCap0.capJumpStartPositon = playerCap0.transform.position;
                        playerCap0.capJumpEndPositon =
                            blockList[currentTargetBlockIndex + 1].transform.position +
                            0.01f * MyClass.MyClass_Game_capSpace[playerCap0.capPositionIndex];
                        playerCap0.capJumpPeriod = 0.3f;
                        playerCap0.capJumpAcceleration = 60;
                        playerCap1.capJumpStartPositon = playerCap1.transform.position;
                        playerCap1.capJumpEndPositon =
                            blockList[currentTargetBlockIndex + 1].transform.position +
                            0.01f * MyClass.MyClass_Game_capSpace[playerCap1.capPositionIndex];
                        playerCap1.capJumpPeriod = 0.3f;
                        playerCap1.capJumpAcceleration = 60;
                        playerCap0.CapJump();
                        playerCap1.CapJump();
                    }
                    else
                    {
                        // High jump: each cap's end point is the opposite slot (1 −
                        // capPositionIndex), so the two caps trade places; CapJump is called only
                        // on the cap currently at index 1.
                        playerJumpMode = 1;//高跳跃处理
                        playerCap0.capJumpStartPositon = playerCap0.transform.position;
                        playerCap0.capJumpEndPositon =
                            blockList[currentTargetBlockIndex + 1].transform.position +
                            0.01f * MyClass.MyClass_Game_capSpace[1 - playerCap0.capPositionIndex];
                        playerCap0.capJumpPeriod = 0.15f;
                        playerCap0.capJumpAcceleration = 180;
                        playerCap1.capJumpStartPositon = playerCap1.transform.position;
                        playerCap1.capJumpEndPositon =
                            blockList[currentTargetBlockIndex + 1].transform.position +
                            0.01f * MyClass.MyClass_Game_capSpace[1 - playerCap1.capPositionIndex];
                        playerCap1.capJumpPeriod = 0.15f;
                        playerCap1.capJumpAcceleration = 180;
                        if (playerCap0.capPositionIndex == 1)
                        {
                            playerCap0.CapJump();
                        }
                        if (playerCap1.capPositionIndex == 1)
                        {
                            playerCap1.CapJump();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes a block from BlockPool, places it and records it; every block of the session passes
    /// through here, so this is the only place blockList, periodicBlockNumber and totalBlockNumber
    /// grow.
    /// </summary>
    private void CreatBlock(Vector3 blockPosition, int blockType, int blockColor)
    {
        GameObject instantiateBlock =
            BlockPool.GetBlock();                                  //从池中获取预输出模块
        periodicBlockNumber++;                                                      //方块自定义顺序序号
        totalBlockNumber++;                                                         //方块绝对顺序序号，用于判断首个方块
        // The local position is set before SetParent with worldPositionStays false, so the value
        // is kept as a position local to blockPool.
        instantiateBlock.transform.localPosition = blockPosition;                                 //设置本地坐标
        instantiateBlock.transform.SetParent(blockPool, false);                     //设父对象为方块池
        // Moves the new block to the start of the sibling order, so newer blocks come before older
        // ones among the pool's children.
        instantiateBlock.transform.SetAsFirstSibling();                             //设为兄弟对象第一个
        Block blockInfo = instantiateBlock.GetComponent<Block>();                  //获取方块组件
        blockInfo.blockType = blockType;                                            //设置方块类型
        blockInfo.blockColor = blockColor;                                          //设置方块颜色

        // The first 20 blocks of a session get a stay period of 86400, far above the values below,
        // so the timer puts no pressure on the opening.
        if (totalBlockNumber <= 20)
        {
            blockInfo.playerStayPeriod = 86400;
        }
        else
        {
            if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 1)
            {
                // Modes 0 and 1: 4 − 0.005 × score, floored at 3; e.g. score 100 gives 3.5, and
                // any score of 200 or more gives 3.
                blockInfo.playerStayPeriod = 4 - 0.005f * MyClass.MyClass_Game_score;             //玩家停留时间线性缩短,停留时间值域【3，4】
                if (blockInfo.playerStayPeriod < 3)
                {
                    blockInfo.playerStayPeriod = 3;
                }
            }
            if (MyClass.MyClass_Game_currentGameMode == 2)
            {
                // Mode 2 shrinks faster: stay is 6 − 0.05 × score floored at 0, and shake is 3 −
                // 0.05 × score floored at 1; e.g. score 40 gives stay 4 and shake 1, and score 120
                // gives stay 0.
                blockInfo.playerStayPeriod = 6 - 0.05f * MyClass.MyClass_Game_score;
                blockInfo.blockShakePeriod = 3 - 0.05f * MyClass.MyClass_Game_score;
                if (blockInfo.playerStayPeriod < 0)
                {
                    blockInfo.playerStayPeriod = 0;
                }
                if (blockInfo.blockShakePeriod < 1)
                {
                    blockInfo.blockShakePeriod = 1;
                }
            }
            // The tutorial never tightens the timer.
            if (MyClass.MyClass_Game_currentGameMode == 3)
            {
                blockInfo.playerStayPeriod = 86400;
            }
        }

        // The sprite is refreshed after type and colour are set, so it reflects both.
        blockInfo.RefreshBlockSprite();                                             //刷新方块贴图
        blockList.Add(blockInfo);                                                   //存储方块组件
    }

    /// <summary>
    /// Chooses the type and colour of a block added during play and passes them to CreatBlock.
    /// Modes 1 and 3 read the next pair from their preset row; modes 0 and 2 generate a type 1
    /// block at each dyeing interval and otherwise an ordinary or special block in one of the two
    /// active colours.
    /// </summary>
    private void DynamicCreatBlock(Vector3 blockPosition)
    {
        int blockType = 0;
        int singleColorNumber = -1;
        int targetColorNumber = 0;
        int targetColor = 0;
        int targetColorIndex = 0;
        int particularBlockProportion = 0;

        if (MyClass.MyClass_Game_currentGameMode == 0)//传统模式
        {
            // End of a mode 0 period: periodicBlockNumber, the per-colour counts and the
            // special-block flag reset, and the next interval is chosen from the score. CreatBlock
            // then counts the type 1 block itself as block 1 of the new period.
            if (periodicBlockNumber == MyClass.MyClass_Game_dyeingBlockSpace)//到达染色间隔时生成染色方块
            {
                periodicBlockNumber = 0;
                activeBlockNumber[0] = 0;
                activeBlockNumber[1] = 0;
                particularBlockActived = false;

                // Interval by score: up to 50 gives 12, 51 to 80 gives 11, 81 to 110 gives 10, 111
                // to 140 gives 9, 141 to 170 gives 8, and above 170 gives 7.
                if (MyClass.MyClass_Game_score <= 50)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 12;
                }
                if (MyClass.MyClass_Game_score > 50 && MyClass.MyClass_Game_score <= 80)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 11;
                }
                if (MyClass.MyClass_Game_score > 80 && MyClass.MyClass_Game_score <= 110)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 10;
                }
                if (MyClass.MyClass_Game_score > 110 && MyClass.MyClass_Game_score <= 140)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 9;
                }
                if (MyClass.MyClass_Game_score > 140 && MyClass.MyClass_Game_score <= 170)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 8;
                }
                if (MyClass.MyClass_Game_score > 170)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 7;
                }

                blockType = 1;
                // Picks the k-th colour not currently active, with k in 0 to 2 (five colours minus
                // the two active), and has it replace a random active slot. E.g. with active {0,1}
                // and k = 2 the inactive colours are 2, 3 and 4 in order, so 4 is chosen; if slot
                // 1 is drawn, active becomes {0,4} and slot 1's count becomes 1.
                targetColorIndex = Random.Range(0, 1000) % (blockColorArray.Length - 2);
                singleColorNumber = -1;
                for (int i = 0; i < blockColorArray.Length; i++)
                {
                    if (blockColorArray[i] != activeBlockColor[0] && blockColorArray[i] != activeBlockColor[1])
                    {
                        singleColorNumber++;
                        if (singleColorNumber == targetColorIndex)
                        {
                            targetColor = blockColorArray[i];
                            targetColorNumber = Random.Range(0, 1000) % 2;
                            activeBlockColor[targetColorNumber] = targetColor;//在活动染色中更换
                            activeBlockNumber[targetColorNumber]++;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Roll 0 to 99. After block 20 and while no special block has come this period:
                // under 70 gives an ordinary block, 70–79 type 2, 80–89 type 3, 90–99 type 4, and
                // each of the last three uses up the period's special block. An ordinary choice
                // becomes type 5 whenever totalBlockNumber is a multiple of propertyBlockSpace.
                particularBlockProportion = Random.Range(0, 10000) % 100;
                if (!particularBlockActived && totalBlockNumber > 20)
                {
                    if (particularBlockProportion < 70)
                    {
                        if (totalBlockNumber > 0 && totalBlockNumber % MyClass.MyClass_Game_propertyBlockSpace == 0)
                        {
                            blockType = 5;
                        }
                        else
                        {
                            blockType = 0;
                        }
                    }
                    else if (particularBlockProportion < 80)
                    {
                        blockType = 2;
                        particularBlockActived = true;
                    }
                    else if (particularBlockProportion < 90)
                    {
                        blockType = 3;
                        particularBlockActived = true;
                    }
                    else
                    {
                        blockType = 4;
                        particularBlockActived = true;
                    }
                }
                else if (totalBlockNumber > 0 && totalBlockNumber % MyClass.MyClass_Game_propertyBlockSpace == 0)
                {
                    blockType = 5;
                }
                else
                {
                    blockType = 0;
                }

                // The colour comes from a random active slot; if that slot has already produced
                // fixedBlockNumber − 3 blocks this period and the period is not nearly over, the
                // other slot is used, limiting long runs of one colour.
                targetColorNumber = Random.Range(0, 1000) % 2;
                if (periodicBlockNumber < MyClass.MyClass_Game_fixedBlockNumber - 1 && activeBlockNumber[targetColorNumber] == MyClass.MyClass_Game_fixedBlockNumber - 3)
                {
                    targetColorNumber = 1 - targetColorNumber;
                }
                targetColor = activeBlockColor[targetColorNumber];
                activeBlockNumber[targetColorNumber]++;
            }
            CreatBlock(blockPosition, blockType, targetColor);
        }

        // Level mode: totalBlockNumber equals the number of blocks already made, so 2 ×
        // totalBlockNumber addresses the next unused pair; e.g. with 5 blocks made, elements 10
        // and 11 give colour and type. Once the row is used up, nothing is created.
        if (MyClass.MyClass_Game_currentGameMode == 1)                                         //闯关模式
        {
            if (totalBlockNumber < MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel].Length / 2)
            {
                targetColor = MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel][2 * totalBlockNumber];
                blockType = MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel][2 * totalBlockNumber + 1];
                CreatBlock(blockPosition, blockType, targetColor);
            }
        }

        if (MyClass.MyClass_Game_currentGameMode == 2)
        {
            // Mode 2 makes no type 1 block until more than 100 blocks exist; because
            // periodicBlockNumber is not reset before then and the test is ≥, the first one comes
            // on the first call after that. Its period handling matches mode 0's.
            if (totalBlockNumber > 100 && periodicBlockNumber >= MyClass.MyClass_Game_dyeingBlockSpace)
            {
                periodicBlockNumber = 0;
                activeBlockNumber[0] = 0;
                activeBlockNumber[1] = 0;
                particularBlockActived = false;

                if (MyClass.MyClass_Game_score <= 50)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 12;
                }
                if (MyClass.MyClass_Game_score > 50 && MyClass.MyClass_Game_score <= 80)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 11;
                }
                if (MyClass.MyClass_Game_score > 80 && MyClass.MyClass_Game_score <= 110)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 10;
                }
                if (MyClass.MyClass_Game_score > 110 && MyClass.MyClass_Game_score <= 140)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 9;
                }
                if (MyClass.MyClass_Game_score > 140 && MyClass.MyClass_Game_score <= 170)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 8;
                }
                if (MyClass.MyClass_Game_score > 170)
                {
                    MyClass.MyClass_Game_dyeingBlockSpace = 7;
                }

                blockType = 1;
                targetColorIndex = Random.Range(0, 1000) % (blockColorArray.Length - 2);
                singleColorNumber = -1;
                for (int i = 0; i < blockColorArray.Length; i++)
                {
                    if (blockColorArray[i] != activeBlockColor[0] && blockColorArray[i] != activeBlockColor[1])
                    {
                        singleColorNumber++;
                        if (singleColorNumber == targetColorIndex)
                        {
                            targetColor = blockColorArray[i];
                            targetColorNumber = Random.Range(0, 1000) % 2;
                            activeBlockColor[targetColorNumber] = targetColor;//在活动染色中更换
                            activeBlockNumber[targetColorNumber]++;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Between type 1 blocks, mode 2 makes only type 0 blocks in a random active
                // colour, with no special or type 5 blocks.
                targetColorNumber = Random.Range(0, 1000) % 2;
                targetColor = activeBlockColor[targetColorNumber];
                blockType = 0;
            }
            CreatBlock(blockPosition, blockType, targetColor);
        }
        if (MyClass.MyClass_Game_currentGameMode == 3)                                         //教程模式
        {
            // The tutorial follows the row of the current tutorialState in the same way as level
            // mode.
            if (totalBlockNumber < MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState].Length / 2)
            {
                targetColor = MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState][2 * totalBlockNumber];
                blockType = MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState][2 * totalBlockNumber + 1];
                CreatBlock(blockPosition, blockType, targetColor);
            }
        }
    }

    /// <summary>
    /// One roll of 0 to 99 decides the row: 0–14 puts a tree on the left only, 15–29 on both sides,
    /// 30–44 on the right only, and 45–99 places none. Each tree sits 250 to 349 units sideways
    /// from the given block position.
    /// </summary>
    private void CreatTree(Vector3 blockPosition)
    {
        int proportion = Random.Range(0, 10000) % 100;
        if (proportion < 30)
        {
            GameObject instantiateTree =                               //从池中获取预输出模块
                    TreePool.GetTree();
            int distance = 250 + Random.Range(0, 10000) % 100;
            instantiateTree.transform.localPosition = blockPosition + distance * Vector3.left;                      //在标准块位置左侧生成树
            // The position is set first and kept as local to treePool by SetParent with false.
            instantiateTree.transform.SetParent(treePool, false);     //设父对象为树池
        }
        if (proportion < 45 && proportion >= 15)
        {
            GameObject instantiateTree =                               //从池中获取预输出模块
                    TreePool.GetTree();
            int distance = 250 + Random.Range(0, 10000) % 100;
            instantiateTree.transform.localPosition = blockPosition + distance * Vector3.right;                      //在标准块位置右侧生成树
            instantiateTree.transform.SetParent(treePool, false);     //设父对象为树池
        }
    }

    /// <summary>
    /// Creates a new cap (not pooled) at slot capSpace[capPositionIndex] of the given block and
    /// hands it its position index, type and colour.
    /// </summary>
    private void CreatCap(int targetBlockIndex, int capPositionIndex, int capType, int capColor)
    {
        GameObject instantiateCap =
    Instantiate(Resources.Load<GameObject>("Prefab/Cap"));             //生成帽子预制体
        // The block's local position plus the slot offset becomes the cap's local position under
        // player, kept by SetParent with false.
        instantiateCap.transform.localPosition = blockList[targetBlockIndex].transform.localPosition +             //玩家本地坐标基于当前目标方块本地坐标生成
            MyClass.MyClass_Game_capSpace[capPositionIndex];//读取偏移量//注意这里是在本地坐标系生成
        instantiateCap.transform.SetParent(player, false);                          //设玩家为父对象
        // The sibling index equals the position index, so BlockInitEnd's GetChild(0) and
        // GetChild(1) find cap 0 and cap 1.
        instantiateCap.transform.SetSiblingIndex(capPositionIndex);                 //修改子对象顺序

        Cap capInfo =
            instantiateCap.GetComponent<Cap>();                        //获取帽子组件
        capInfo.capPositionIndex = capPositionIndex;                                //传递帽子相对位置
        capInfo.capType = capType;                                                  //传递帽子类型
        capInfo.capColor = capColor;                                                //传递帽子颜色
        capInfo.RefreshCapSprite();                                                 //刷新帽子图片
    }

    /// <summary>
    /// Dye effect 0.3 units above the block the player just reached, tinted with that block's
    /// colour from blockColors; PlayerJumpEnd calls it after the index has moved.
    /// </summary>
    private void CreatStainerParticle()
    {
        GameObject instantiateStainerParticle =
            Instantiate(Resources.Load<GameObject>("Prefab/Stainer"),
            blockList[currentTargetBlockIndex].transform.position + 0.3f * Vector3.up,
            Resources.Load<GameObject>("Prefab/Stainer").transform.rotation);
        instantiateStainerParticle.GetComponent<ParticleSystem>().startColor = blockColors[blockList[currentTargetBlockIndex].blockColor];

    }

    /// <summary>
    /// The particle height follows the layer being broken: 0.8 above the current block for layer 2
    /// and 0.5 for layer 1. ScreenClick calls it only with 1 or 2 layers, before decrementing.
    /// </summary>
    private void CreatIceBreakParticle()
    {
        Vector3 particlePosition = Vector3.zero;

        if (playerFrozenLayer == 2)
        {
            particlePosition = blockList[currentTargetBlockIndex].transform.position + 0.8f * Vector3.up;
        }
        if (playerFrozenLayer == 1)
        {
            particlePosition = blockList[currentTargetBlockIndex].transform.position + 0.5f * Vector3.up;
        }
        Instantiate(Resources.Load<GameObject>("Prefab/IceBreak"),
    particlePosition,
    Resources.Load<GameObject>("Prefab/IceBreak").transform.rotation
    );
    }

    /// <summary>
    /// Win celebration: one blast sound, then three fireworks 0.3 s apart at random points around
    /// the camera (x ±2.5, y −1 to 6, z 0); about 0.9 s later the level or tutorial win handler
    /// runs.
    /// </summary>
    private IEnumerator CreatFireworkParticle()
    {
        int i = 0;

        float tempRandomX = 0;
        float tempRandomY = 0;
        MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Blast"), MyClass.MyClass_Game_soundEnable);
        for (i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(0.3f);
            tempRandomX = Random.Range(-2.5f, 2.5f);
            tempRandomY = Random.Range(-1f, 6f);

            Instantiate(Resources.Load<GameObject>("Prefab/Firework"),
            new Vector3(Camera.main.transform.position.x + tempRandomX, Camera.main.transform.position.y + tempRandomY, 0),
            Quaternion.identity);
        }
        if (MyClass.MyClass_Game_currentGameMode == 1)
        {
            ChallengeWin();

        }
        if (MyClass.MyClass_Game_currentGameMode == 3)
        {
            TutorialWin();
        }
    }

    /// <summary>
    /// A landing succeeds when the cap at position index 0 has the colour of the block just
    /// reached. PlayerJumpEnd recolours that cap on a type 1 block before calling this, so a
    /// landing on a type 1 block always passes.
    /// </summary>
    private bool CapPositionStateJudge()
    {
        bool jumpSuccess =                                              //重帽子朝上且匹配目标染色成功跳跃
            (playerCap0.capPositionIndex == 0 &&
            playerCap0.capColor == blockList[currentTargetBlockIndex].blockColor) ||
            (playerCap1.capPositionIndex == 0 &&
            playerCap1.capColor == blockList[currentTargetBlockIndex].blockColor);
        return jumpSuccess;
    }

    /// <summary>
    /// Ends a run on either loss path: closes input and settles the combo, then, depending on the
    /// mode, reports records, offers a revival, shows a result screen or restarts the tutorial at a
    /// checkpoint.
    /// </summary>
    public void GameDefeat()
    {
        MyClass.MyClass_Game_gameState = AllGameState.Game_Defeat;
        screenClickEnable = false;
        // The best combo is recorded before comboNumber is cleared, in modes 0 and 2 only.
        if (comboNumber >= 1)                            //有连击时
        {
            if (playerCombo.gameObject.activeSelf)
            {
                playerCombo.SetTrigger("ComboEnd");       //游戏结束时连击结束
            }

            if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 2)
            {
                RefreshBestCombos();                        //刷新最佳连击数
            }
        }
        comboNumber = 0;                                 //游戏结束后清除连击数


        // Mode 0 reports the best score only when this run set or tied it, and always reports the
        // per-mode best combo under id 3; mode 2 uses id 4.
        if (MyClass.MyClass_Game_currentGameMode == 0)
        {
            if (newScoreEnable)
            {
                //提交历史最高分
                SdkToU3d.ReportScoreByGameMode(MyClass.MyClass_Game_currentGameMode, MyClass.MyClass_Game_bestScore[MyClass.MyClass_Game_currentGameMode]);
            }
            //提交最佳连击数
            SdkToU3d.ReportScoreByGameMode(3, MyClass.MyClass_Game_totalBestCombos[MyClass.MyClass_Game_currentGameMode]);


            // resurgenceState 1 means this run was already revived, so the final screen shows.
            // Otherwise each cap's colour is saved under its position index for Start to rebuild
            // the colours, and the revival screen opens.
            if (MyClass.MyClass_Game_resurgenceState == 1)
            {

                if (newScoreEnable)
                {
                    MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/EndWithNewBest"), MyClass.MyClass_Game_soundEnable);
                }
                else
                {
                    MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/EndNormal"), MyClass.MyClass_Game_soundEnable);
                }
                accountInterfaceClickEnable = false;
                accountInterface.SetActive(true);
            }
            else
            {
                MyClass.MyClass_Game_playerDieColor[playerCap0.capPositionIndex] = playerCap0.capColor;
                MyClass.MyClass_Game_playerDieColor[playerCap1.capPositionIndex] = playerCap1.capColor;
                resurgenceInterfaceClickEnable = false;
                resurgenceInterface.SetActive(true);
            }
        }
        if (MyClass.MyClass_Game_currentGameMode == 1)
        {
            // A level loss scores 0 stars; RefreshChallengeGrade keeps any better stored grade
            // because it writes only improvements.
            challengeGrade = 0;
            gradeStar.GetComponent<GradeStar>().GradeStarDetect();
            RefreshChallengeGrade();
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/EndNormal"), MyClass.MyClass_Game_soundEnable);
            challengeDefeatInterfaceClickEnable = false;
            challengeDefeatInterface.SetActive(true);
        }
        if (MyClass.MyClass_Game_currentGameMode == 2)
        {
            //提交历史最高分
            if (newScoreEnable)
            {
                SdkToU3d.ReportScoreByGameMode(MyClass.MyClass_Game_currentGameMode, MyClass.MyClass_Game_bestScore[MyClass.MyClass_Game_currentGameMode]);
            }
            //提交最佳连击数
            SdkToU3d.ReportScoreByGameMode(4, MyClass.MyClass_Game_totalBestCombos[MyClass.MyClass_Game_currentGameMode]);


            if (newScoreEnable)
            {
                MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/EndWithNewBest"), MyClass.MyClass_Game_soundEnable);
            }
            else
            {
                MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/EndNormal"), MyClass.MyClass_Game_soundEnable);
            }
            accountInterfaceClickEnable = false;
            accountInterface.SetActive(true);
        }
        // Tutorial losses reload the scene at a checkpoint: in stages 0 and 1, dying at
        // correctBlockNumber 9 sets stage 1 and resumes from 8, and at 13 sets stage 2 and resumes
        // from 12; stage 2 checks only 13. Start does not reset correctBlockNumber in mode 3, so
        // the kept value steers GetClickAnswer.
        if (MyClass.MyClass_Game_currentGameMode == 3)
        {
            if (MyClass.MyClass_Game_tutorialState == 0)
            {
                if (MyClass.MyClass_Game_correctBlockNumber == 9)                       //移动方块
                {
                    MyClass.MyClass_Game_tutorialState = 1;
                    MyClass.MyClass_Game_correctBlockNumber = 8;
                }
                if (MyClass.MyClass_Game_correctBlockNumber == 13)                         //冰冻方块
                {
                    MyClass.MyClass_Game_tutorialState = 2;
                    MyClass.MyClass_Game_correctBlockNumber = 12;
                }
            }
            else if (MyClass.MyClass_Game_tutorialState == 1)
            {
                if (MyClass.MyClass_Game_correctBlockNumber == 9)                       //移动方块
                {
                    MyClass.MyClass_Game_tutorialState = 1;
                    MyClass.MyClass_Game_correctBlockNumber = 8;
                }
                if (MyClass.MyClass_Game_correctBlockNumber == 13)                         //冰冻方块
                {
                    MyClass.MyClass_Game_tutorialState = 2;
                    MyClass.MyClass_Game_correctBlockNumber = 12;
                }
            }
            else
            {
                if (MyClass.MyClass_Game_correctBlockNumber == 13)             //冰冻方块
                {
                    MyClass.MyClass_Game_tutorialState = 2;
                    MyClass.MyClass_Game_correctBlockNumber = 12;
                }
            }
            GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Game");            //游戏重开
        }
    }

    /// <summary>
    /// Level clear: closes input, ends the combo display and grades by broken combos, where 0 stops
    /// give 3 stars, 1 gives 2, and 2 or more give 1.
    /// </summary>
    public void ChallengeWin()
    {
        MyClass.MyClass_Game_gameState = AllGameState.Game_Win;
        screenClickEnable = false;
        if (comboNumber >= 1 && playerCombo.gameObject.activeSelf)//有连击时
        {
            playerCombo.SetTrigger("ComboEnd");//游戏胜利时连击结束
        }
        comboNumber = 0;//游戏结束后清除连击数

        if (comboStopNumber < 2)
        {
            challengeGrade = 3 - comboStopNumber;
        }
        else
        {
            challengeGrade = 1;
        }

        RefreshChallengeGrade();
        // Unlocks and saves the next level unless this was the last row of
        // challengeModeBlockSetting.
        if (MyClass.MyClass_Game_currentChallengeLevel < MyClass.MyClass_Game_challengeModeBlockSetting.Length - 1)
        {
            MyClass.MyClass_Game_challengeLevelUnlockState[MyClass.MyClass_Game_currentChallengeLevel + 1] = 1;
            PlayerPrefs.SetInt("challengeLevelUnlockState" + (MyClass.MyClass_Game_currentChallengeLevel + 1), MyClass.MyClass_Game_challengeLevelUnlockState[MyClass.MyClass_Game_currentChallengeLevel + 1]);
        }

        MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/EndWithNewBest"), MyClass.MyClass_Game_soundEnable);
        challengeWinInterfaceClickEnable = false;
        challengeWinInterface.SetActive(true);
    }

    /// <summary>
    /// Resets the static tutorial progress so the next tutorial run starts at stage 0 with one
    /// counted block, then returns to the menu.
    /// </summary>
    public void TutorialWin()
    {
        MyClass.MyClass_Game_correctBlockNumber = 1;//当前有效方块数清零
        MyClass.MyClass_Game_score = 0;//重置分数用于在星星里计数
        MyClass.MyClass_Game_tutorialState = 0;//初始位置
        GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Menu");//回到主界面
    }

    /// <summary>
    /// Called when the caps finish a jump. The order matters: the index advances first so effects
    /// and the colour check apply to the block landed on; then the previous block falls, a new
    /// block is added at the top, and the landing is judged.
    /// </summary>
    public void PlayerJumpEnd()
    {
        currentTargetBlockIndex++;                                                   //当前方块序号增加
        // Type 1 recolours whichever cap is at position index 0 to the block's colour, hides the
        // block's child 0, and plays the dye effect and sound.
        if (blockList[currentTargetBlockIndex].blockType == 1)          //染色方块类型时
        {
            if (playerCap0.capPositionIndex == 0)
            {
                playerCap0.capColor = blockList[currentTargetBlockIndex].blockColor;//帽子颜色
                playerCap0.RefreshCapSprite();                                   //刷新玩家帽子
            }
            if (playerCap1.capPositionIndex == 0)
            {
                playerCap1.capColor = blockList[currentTargetBlockIndex].blockColor;//帽子颜色
                playerCap1.RefreshCapSprite();                                   //刷新玩家帽子
            }
            blockList[currentTargetBlockIndex].transform.GetChild(0).gameObject.SetActive(false);//隐藏未染色
            CreatStainerParticle();
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Dye"), MyClass.MyClass_Game_soundEnable);
        }

        // Landing hides a type-specific child of the block: child 1 for type 2, 3 for type 4, 4
        // for type 5 and 5 for type 6, so block prefabs need those children.
        if (blockList[currentTargetBlockIndex].blockType == 2)//移动方块类型时
        {
            blockList[currentTargetBlockIndex].transform.GetChild(1).gameObject.SetActive(false);//隐藏未移动
        }

        if (blockList[currentTargetBlockIndex].blockType == 4)//冰块类型时
        {
            blockList[currentTargetBlockIndex].transform.GetChild(3).gameObject.SetActive(false);//隐藏非冰块
        }

        if (blockList[currentTargetBlockIndex].blockType == 5)//属性方块类型
        {
            blockList[currentTargetBlockIndex].transform.GetChild(4).gameObject.SetActive(false);//隐藏非属性块
            // Type 5 adds one property point, which RefreshPropertyPoints clamps and saves.
            MyClass.MyClass_Game_propertyPoints++;
            RefreshPropertyPoints();
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Crystal"), MyClass.MyClass_Game_soundEnable);
        }

        if (blockList[currentTargetBlockIndex].blockType == 6)//尖刺方块类型
        {
            blockList[currentTargetBlockIndex].transform.GetChild(5).gameObject.SetActive(false);//隐藏非尖刺型块
        }

        // The block the player left falls away.
        blockList[currentTargetBlockIndex - 1].BlockFall();                           //玩家跳动后使用第一个方块落下

        // A new block is added in modes 0 and 2 always, and in modes 1 and 3 only while the row
        // still has unused pairs.
        if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 2 || (MyClass.MyClass_Game_currentGameMode == 1 && totalBlockNumber < MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel].Length / 2) || (MyClass.MyClass_Game_currentGameMode == 3 && totalBlockNumber < MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState].Length / 2))
        {
            int targetBlockPositionIndex = Random.Range(0, 1000) % 2;                //方块生成区块位置，参考区块位置判断
            Vector3 targetBlockLocalPosition;
            //这里控制连续蘑菇方块
            if (blockList[blockList.Count - 1].blockType == 2)
            {
                // If the newest block is type 2, the next one stacks 144 units straight up;
                // otherwise a random side offset is used and swapped when it would put the block
                // more than 300 units in x from the player's block.
                targetBlockLocalPosition = lastBlockStandardLocalPosition +       //根据参考区块位置判断方块生成区块位置
                    144 * Vector3.up;
            }
            else
            {
                targetBlockLocalPosition = lastBlockStandardLocalPosition +       //根据参考区块位置判断方块生成区块位置
                    MyClass.MyClass_Game_blockSpace[targetBlockPositionIndex];
                if (Mathf.Abs(targetBlockLocalPosition.x -
    blockList[currentTargetBlockIndex].transform.localPosition.x) > 300)
                {
                    targetBlockPositionIndex = 1 - targetBlockPositionIndex;
                    targetBlockLocalPosition =                                    //根据参考区块位置判断方块生成区块位置
                    lastBlockStandardLocalPosition + MyClass.MyClass_Game_blockSpace[targetBlockPositionIndex];
                }
            }
            lastBlockStandardLocalPosition = targetBlockLocalPosition;                  //存储新的标准块位置

            // Created 150 units above its resting spot, then dropped by the tween below over 0.5
            // s.
            DynamicCreatBlock(lastBlockStandardLocalPosition +                         //创建新方块时根据标准位置生成,局部坐标
                150 * Vector3.up);

            // A tree row follows every third block, counted after this creation.
            if (totalBlockNumber % 3 == 0)
            {
                CreatTree(lastBlockStandardLocalPosition);                               //每三个方块生成一排树
            }

            iTween.MoveTo(blockList[blockList.Count - 1].gameObject,
                iTween.Hash("position", 0.01f * lastBlockStandardLocalPosition,
                                "time", 0.5f,
                                "easetype", iTween.EaseType.easeInQuad)
                                );          //全新方块下落动画         
        }

        // Success adds a counted block, a point and a combo step; failure breaks the player and
        // ends the run.
        if (CapPositionStateJudge())                                                  //判断跳跃成功
        {
            MyClass.MyClass_Game_correctBlockNumber++;                                //当前有效方块数增加
            MyClass.MyClass_Game_score++;                                             //玩家分数增加
            RefreshScore();                                                          //刷新玩家分数
            comboNumber++;                                                          //连击数增加
            if (comboNumber >= 1)                         //连击不少于1时显示
            {
                RefreshCombo();
            }

            // Play continues unless the counted blocks reach the level's block count (in the
            // tutorial, half the length of tutorial row 0); input then reopens and the new block's
            // behaviour starts.
            if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 2 || (MyClass.MyClass_Game_currentGameMode == 1 && MyClass.MyClass_Game_correctBlockNumber < MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel].Length / 2) || (MyClass.MyClass_Game_currentGameMode == 3 && MyClass.MyClass_Game_correctBlockNumber < MyClass.MyClass_Game_tutorialModeBlockSetting[0].Length / 2))
            {
                screenClickEnable = true;                                                   //开启屏幕点击
                blockList[currentTargetBlockIndex].playerStayTimerEnable = true;                         //玩家停滞计数器开启
                // On a type 2 block the block starts moving, and both caps copy its direction so
                // they travel with it.
                if (blockList[currentTargetBlockIndex].blockType == 2)//移动方块移动
                {
                    blockList[currentTargetBlockIndex].blockMoveEnable = true;
                    playerCap0.mobileCapDirectionIndex = blockList[currentTargetBlockIndex].mobileBlockDirectionIndex;
                    playerCap1.mobileCapDirectionIndex = blockList[currentTargetBlockIndex].mobileBlockDirectionIndex;
                    playerCap0.CapMove();
                    playerCap1.CapMove();
                }
                // Type 3 starts the block's spike check.
                if (blockList[currentTargetBlockIndex].blockType == 3)
                {
                    blockList[currentTargetBlockIndex].SpineDetect();
                }
                if (blockList[currentTargetBlockIndex].blockType == 4)                      //冰冻方块生成冰冻区块，设冰冻
                {
                    // Type 4 freezes the player: an ice overlay goes under cap 1, using the
                    // prefab's own position as its local offset, and two layers must be tapped
                    // away before the next jump.
                    tempIce = Instantiate(Resources.Load<GameObject>("Prefab/Ice"),
    Resources.Load<GameObject>("Prefab/Ice").transform.position,
    Quaternion.identity
    );
                    tempIce.transform.SetParent(player.GetChild(1), false);
                    playerFrozenLayer = 2;
                }

                // The tutorial hand moves to the answer for the new block count.
                if (MyClass.MyClass_Game_currentGameMode == 3)
                {
                    GetClickAnswer();
                }
            }
            // Level clear when correctBlockNumber equals the block count: e.g. a 40-element row
            // has 20 blocks, and since the start block counts as 1, the 19th good landing wins.
            // Input closes and the fireworks coroutine then runs the win handler.
            if (MyClass.MyClass_Game_currentGameMode == 1 && MyClass.MyClass_Game_correctBlockNumber == MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel].Length / 2)
            {
                screenClickEnable = false;
                StartCoroutine("CreatFireworkParticle");//生成烟花
            }
            if (MyClass.MyClass_Game_currentGameMode == 3 && MyClass.MyClass_Game_correctBlockNumber == MyClass.MyClass_Game_tutorialModeBlockSetting[0].Length / 2)
            {
                screenClickEnable = false;
                StartCoroutine("CreatFireworkParticle");//生成烟花
            }
        }
        else
        {
            // A failed landing shows the crush effect; the timeout path does not.
            PlayerDefeatCrush();                                              //方块跳跃失败时生成碎裂，而超时下落失败无碎裂
            playerDeathType = 0;
            GameDefeat();                                                           //游戏失败
        }
    }

    /// <summary>
    /// Loss by waiting too long. Closes input and adds a block at the top as PlayerJumpEnd does
    /// (145 units up above a type 2 block); then, unless the level or tutorial is already complete,
    /// drops both caps and the current block and ends the run with death type 1.
    /// </summary>
    public void PlayerStayTimeOut()
    {
        screenClickEnable = false;                                                   //关闭屏幕点击
        if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 2 || (MyClass.MyClass_Game_currentGameMode == 1 && totalBlockNumber < MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel].Length / 2) || (MyClass.MyClass_Game_currentGameMode == 3 && totalBlockNumber < MyClass.MyClass_Game_tutorialModeBlockSetting[MyClass.MyClass_Game_tutorialState].Length / 2))
        {
            int targetBlockPositionIndex = Random.Range(0, 1000) % 2;                //方块生成区块位置，参考区块位置判断
            Vector3 targetBlockLocalPosition;
            //这里控制连续蘑菇方块
            if (blockList[blockList.Count - 1].blockType == 2)
            {
                targetBlockLocalPosition = lastBlockStandardLocalPosition +       //根据参考区块位置判断方块生成区块位置
                    145 * Vector3.up;
            }
            else
            {
                targetBlockLocalPosition = lastBlockStandardLocalPosition +       //根据参考区块位置判断方块生成区块位置
                    MyClass.MyClass_Game_blockSpace[targetBlockPositionIndex];
                if (Mathf.Abs(targetBlockLocalPosition.x -
    blockList[currentTargetBlockIndex].transform.localPosition.x) > 300)
                {
                    targetBlockPositionIndex = 1 - targetBlockPositionIndex;
                    targetBlockLocalPosition =                                    //根据参考区块位置判断方块生成区块位置
                    lastBlockStandardLocalPosition + MyClass.MyClass_Game_blockSpace[targetBlockPositionIndex];
                }
            }
            lastBlockStandardLocalPosition = targetBlockLocalPosition;                  //存储新的标准块位置


            DynamicCreatBlock(lastBlockStandardLocalPosition +                         //创建新方块时根据标准位置生成,局部坐标
                150 * Vector3.up);

            if (totalBlockNumber % 3 == 0)
            {
                CreatTree(lastBlockStandardLocalPosition);                               //每三个方块生成一排树
            }

            iTween.MoveTo(blockList[blockList.Count - 1].gameObject,
                iTween.Hash("position", 0.01f * lastBlockStandardLocalPosition,
                                "time", 0.5f,
                                "easetype", iTween.EaseType.easeInQuad)
                                );          //全新方块下落动画         
        }
        if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 2 || (MyClass.MyClass_Game_currentGameMode == 1 && MyClass.MyClass_Game_correctBlockNumber < MyClass.MyClass_Game_challengeModeBlockSetting[MyClass.MyClass_Game_currentChallengeLevel].Length / 2) || (MyClass.MyClass_Game_currentGameMode == 3 && MyClass.MyClass_Game_correctBlockNumber < MyClass.MyClass_Game_tutorialModeBlockSetting[0].Length / 2))
        {
            playerCap0.capMoveEnable = false;                                        //玩家帽子移动中断
            playerCap1.capMoveEnable = false;                                        //玩家帽子移动中断
            playerCap0.CapFall();                                                   //帽子落下
            playerCap1.CapFall();                                                   //帽子落下
            blockList[currentTargetBlockIndex].BlockFall();                            //玩家停滞后使用第一个方块落下
            playerDeathType = 1;
            GameDefeat();                                                           //游戏失败
        }
    }

    /// <summary>
    /// Tutorial hint: MyClass_Game_tutorialModeClickAnswer[correctBlockNumber − 1] is 0 or 1 and
    /// selects which hand and hand-animation child shows, the other being hidden, so
    /// correctBlockNumber must be at least 1 and within that array.
    /// </summary>
    private void GetClickAnswer()
    {
        int tempClickAnswerInt = MyClass.MyClass_Game_tutorialModeClickAnswer[MyClass.MyClass_Game_correctBlockNumber - 1];
        hand.transform.GetChild(tempClickAnswerInt).gameObject.SetActive(true);//手开启
        hand.transform.GetChild(1 - tempClickAnswerInt).gameObject.SetActive(false);//反向手关闭
        handMask.transform.GetChild(tempClickAnswerInt).gameObject.SetActive(true);//手动画开启
        handMask.transform.GetChild(1 - tempClickAnswerInt).gameObject.SetActive(false);//反向手动画关闭
        // At counts 4, 8 and 13 the help sprite stays as it is; at 17 it depends on the ice; at
        // any other count it goes back to the default sprite.
        if (MyClass.MyClass_Game_correctBlockNumber == 4)
        {
        }
        else if (MyClass.MyClass_Game_correctBlockNumber == 8)
        {
        }
        else if (MyClass.MyClass_Game_correctBlockNumber == 13)
        {
        }
        else if (MyClass.MyClass_Game_correctBlockNumber == 17)
        {
            //冰冻提示文字改变
            if (playerFrozenLayer > 0)
            {
                // Help sprites are named by number, five per language: 5 × language index is the
                // default and 5 × index + 4 the ice hint, so language 1 uses 5 and 9. With ice
                // present the hands are hidden, and the ice intro panel appears only while both
                // layers remain.
                helpInfo.sprite = Resources.Load<Sprite>("HelpInfo/" + (5 * MyClass.MyClass_Game_localizationLanguageIndex + 4));
                hand.transform.GetChild(0).gameObject.SetActive(false);//手关闭
                hand.transform.GetChild(1).gameObject.SetActive(false);//反向手关闭
                handMask.transform.GetChild(0).gameObject.SetActive(false);//手动画关闭
                handMask.transform.GetChild(1).gameObject.SetActive(false);//反向手动画关闭
                if (playerFrozenLayer == 2)
                {
                    tempIceIntroduce.SetActive(true);
                }
            }
            else
            {
                helpInfo.sprite = Resources.Load<Sprite>("HelpInfo/" + 5 * MyClass.MyClass_Game_localizationLanguageIndex);
            }
        }
        else
        {
            //恢复
            helpInfo.sprite = Resources.Load<Sprite>("HelpInfo/" + 5 * MyClass.MyClass_Game_localizationLanguageIndex);
        }
    }

    //显示类刷新///////////////////////////////////////////////////////////////////

    public void RefreshPropertyPoints()
    {
        // Caps the points at maxPropertyPoints, then shows and saves the value; every change of
        // points in this class goes through here.
        if (MyClass.MyClass_Game_propertyPoints > MyClass.MyClass_Game_maxPropertyPoints)
        {
            MyClass.MyClass_Game_propertyPoints = MyClass.MyClass_Game_maxPropertyPoints;
        }
        propertyPointsText.text = MyClass.MyClass_Game_propertyPoints.ToString();
        PlayerPrefs.SetInt("propertyPoints", MyClass.MyClass_Game_propertyPoints);                    //属性点存储
    }

    /// <summary>
    /// Updates the score text and the per-mode best. newScoreEnable is cleared on each call and set
    /// only when the score is above 0 and at least the stored best, so a tie counts: with best 10,
    /// reaching 10 sets the flag and saves 10 again.
    /// </summary>
    public void RefreshScore()                                                          //刷新玩家分数
    {
        newScoreEnable = false;                                                         //默认不是新纪录
        // Ends the help animation when the score reaches 2, matching the check in BlockInitEnd.
        if (MyClass.MyClass_Game_score == 2 && helpImage.gameObject.activeSelf)
        {
            helpImage.SetTrigger("HelpImageEnd");                                      //玩家分数为2时第一次动画结束
        }

        scoreText.text = MyClass.MyClass_Game_score.ToString();                                      //计分器刷新
        if (MyClass.MyClass_Game_score > 0 && MyClass.MyClass_Game_score >= MyClass.MyClass_Game_bestScore[MyClass.MyClass_Game_currentGameMode])
        {
            newScoreEnable = true;
            MyClass.MyClass_Game_bestScore[MyClass.MyClass_Game_currentGameMode]
                = MyClass.MyClass_Game_score;
            PlayerPrefs.SetInt("bestScore" + MyClass.MyClass_Game_currentGameMode, MyClass.MyClass_Game_bestScore[MyClass.MyClass_Game_currentGameMode]);//存储最好成绩
        }
        bestScoreText.text = "Best  " + MyClass.MyClass_Game_bestScore[MyClass.MyClass_Game_currentGameMode];              //最好成绩文字刷新
    }

    /// <summary>
    /// Modes 0 to 2 show the combo panel and restart its animation on each good landing; the
    /// tutorial keeps it hidden.
    /// </summary>
    private void RefreshCombo()
    {
        if (MyClass.MyClass_Game_currentGameMode == 0 || MyClass.MyClass_Game_currentGameMode == 1 || MyClass.MyClass_Game_currentGameMode == 2)
        {
            playerCombo.gameObject.SetActive(true);                             //刷新当前连击数，打开图片开启动画
            playerCombo.SetTrigger("ComboStart");                               //开启动画
            comboNumberText.text = "COMBO  " + comboNumber;                      //刷新连击数
        }

        if (MyClass.MyClass_Game_currentGameMode == 3)
        {
            playerCombo.gameObject.SetActive(false);                            //教程模式不显示连击界面
        }
    }

    public void RefreshBestCombos()
    {
        //刷新连击
        if (comboNumber > MyClass.MyClass_Game_localBestCombos)
        {
            // Updates the run's best combo and, if it beats the stored best for this mode, saves
            // that too; callers must run this before clearing comboNumber.
            MyClass.MyClass_Game_localBestCombos = comboNumber;
            //如果是全局最佳
            if (MyClass.MyClass_Game_localBestCombos > MyClass.MyClass_Game_totalBestCombos[MyClass.MyClass_Game_currentGameMode])
            {
                MyClass.MyClass_Game_totalBestCombos[MyClass.MyClass_Game_currentGameMode] = MyClass.MyClass_Game_localBestCombos;
                PlayerPrefs.SetInt("totalBestCombos" + MyClass.MyClass_Game_currentGameMode, MyClass.MyClass_Game_totalBestCombos[MyClass.MyClass_Game_currentGameMode]);
            }
        }
    }

    private void RefreshChallengeGrade()
    {
        int i = 0;
        int totalGrade = 0;
        // Only an improved grade is stored; the stars of all levels are then summed and reported
        // under the current mode's id, so stored grades {3, 2, 0} after the update report 5.
        if (challengeGrade > MyClass.MyClass_Game_challengeLevelGrade[MyClass.MyClass_Game_currentChallengeLevel])//修改本地记录
        {
            MyClass.MyClass_Game_challengeLevelGrade[MyClass.MyClass_Game_currentChallengeLevel] = challengeGrade;
            PlayerPrefs.SetInt("challengeLevelGrade" + MyClass.MyClass_Game_currentChallengeLevel, MyClass.MyClass_Game_challengeLevelGrade[MyClass.MyClass_Game_currentChallengeLevel]);
            for (i = 0; i < MyClass.MyClass_Game_challengeLevelGrade.Length; i++)
            {
                totalGrade += MyClass.MyClass_Game_challengeLevelGrade[i];
            }
            SdkToU3d.ReportScoreByGameMode(MyClass.MyClass_Game_currentGameMode, totalGrade);//更新全局
        }

    }

    public void PlayerDefeatCrush()
    {
        playerCrush.SetActive(true);                                                //生成碎裂玩家层
        // The crush effect sits 0.28 units below cap 1's world position, and then the player is
        // hidden.
        playerCrush.transform.position = player.GetChild(1).position + 0.28f * Vector3.down;//玩家碎裂
        player.gameObject.SetActive(false);                                         //玩家消失
        MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/PlayerBreak"), MyClass.MyClass_Game_soundEnable);
    }

    /// <summary>
    /// Restart from the push interface, with no click-flag check.
    /// </summary>
    public void RestartButtonClickForPush()
    {
        MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
        GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Game");            //游戏重开
    }

    //响应按钮/////////////////////////////////////////////////////////////////////
    //////游戏中断界面///////////
    public void RestartButtonClick()//重新开始
    {
        // Restart from the final screen.
        if (accountInterfaceClickEnable)
        {
            accountInterfaceClickEnable = false;
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Game");            //游戏重开
        }
    }

    public void RestartButtonClick1()//重新开始
    {
        // Restart from the level-loss screen, replaying the same level.
        if (challengeDefeatInterfaceClickEnable)
        {
            challengeDefeatInterfaceClickEnable = false;
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Game");            //游戏重开
        }
    }

    public void RestartButtonClick2()//重新开始
    {
        // Restart from the level-win screen, replaying the same level.
        if (challengeWinInterfaceClickEnable)
        {
            challengeWinInterfaceClickEnable = false;
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Game");            //游戏重开
        }
    }

    public void FacebookShareButtonClick()
    {
        // Share from the final screen: language index 0 uses the WeChat share with the score,
        // other languages the Facebook share, and each sets its reward flag with type 1 for code
        // elsewhere to grant. The click flag is not cleared, so the share can be repeated.
        if (accountInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            if (MyClass.MyClass_Game_localizationLanguageIndex == 0)
            {
                SdkToU3d.WeChatShareWithScore(MyClass.MyClass_Game_score);
                SdkToU3d.TrackButtonActionWithName("WeChatShareButton");
                //开启微信奖励
                MyClass.MyClass_Game_weChatShareRewardEnable = 1;
                MyClass.MyClass_Game_weChatShareRewardType = 1;//微信分享成绩
            }
            else
            {
                SdkToU3d.FacebookShare();
                SdkToU3d.TrackButtonActionWithName("FacebookShareButton");
                //开启facebook奖励
                MyClass.MyClass_Game_facebookShareRewardEnable = 1;
                MyClass.MyClass_Game_facebookShareRewardType = 1;//facebook分享成绩
            }
        }
    }

    public void FacebookShareButtonClick1()
    {
        // Same as the final-screen share, but from the level-loss screen and without the score.
        if (challengeDefeatInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            if (MyClass.MyClass_Game_localizationLanguageIndex == 0)
            {
                SdkToU3d.WeChatShare();
                SdkToU3d.TrackButtonActionWithName("WeChatShareButton");
                //开启微信奖励
                MyClass.MyClass_Game_weChatShareRewardEnable = 1;
                MyClass.MyClass_Game_weChatShareRewardType = 1;//微信分享成绩
            }
            else
            {
                SdkToU3d.FacebookShare();
                SdkToU3d.TrackButtonActionWithName("FacebookShareButton");
                //开启facebook奖励
                MyClass.MyClass_Game_facebookShareRewardEnable = 1;
                MyClass.MyClass_Game_facebookShareRewardType = 1;//facebook分享成绩
            }
        }
    }

    public void FacebookShareButtonClick2()
    {
        // Level-win screen share, behaving like the level-loss version.
        if (challengeWinInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            if (MyClass.MyClass_Game_localizationLanguageIndex == 0)
            {
                SdkToU3d.WeChatShare();
                SdkToU3d.TrackButtonActionWithName("WeChatShareButton");
                //开启微信奖励
                MyClass.MyClass_Game_weChatShareRewardEnable = 1;
                MyClass.MyClass_Game_weChatShareRewardType = 1;//微信分享成绩
            }
            else
            {
                SdkToU3d.FacebookShare();
                SdkToU3d.TrackButtonActionWithName("FacebookShareButton");
                //开启facebook奖励
                MyClass.MyClass_Game_facebookShareRewardEnable = 1;
                MyClass.MyClass_Game_facebookShareRewardType = 1;//facebook分享成绩
            }
        }
    }

    public void MenuButtonClick()
    {
        // Back to the menu from the final screen.
        if (accountInterfaceClickEnable)
        {
            accountInterfaceClickEnable = false;
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Menu");//回到主界面menu
        }
    }

    public void MenuButtonClick1()
    {
        // Menu switch with no click-flag check.
        MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
        GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Menu");//回到主界面menu
    }

    public void MenuButtonClick2()
    {
        // Back to the menu from the level-loss screen.
        if (challengeDefeatInterfaceClickEnable)
        {
            challengeDefeatInterfaceClickEnable = false;
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Menu");//回到主界面menu
        }
    }

    public void MenuButtonClick3()
    {
        // Back to the menu from the level-win screen.
        if (challengeWinInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            challengeWinInterfaceClickEnable = false;
            GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Menu");//回到主界面menu
        }
    }

    public void NextLevelButtonClick()
    {
        // Goes on only when a next level exists; the static level index is raised before the
        // reload so Start reads the new row.
        if (challengeWinInterfaceClickEnable && (MyClass.MyClass_Game_currentChallengeLevel < MyClass.MyClass_Game_challengeModeBlockSetting.Length - 1))
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            challengeWinInterfaceClickEnable = false;
            MyClass.MyClass_Game_currentChallengeLevel++;
            GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Game");            //游戏重开
        }
    }

    public void ShareButtonClick()
    {
        // Generic share and ranking buttons on the final screen leave the flag set, so they can be
        // pressed again.
        if (accountInterfaceClickEnable)
        {
            SdkToU3d.Share();
            SdkToU3d.TrackButtonActionWithName("ShareButton");
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
        }
    }

    public void RankButtonClick()
    {
        if (accountInterfaceClickEnable)
        {
            SdkToU3d.OpenGameCenter();
            SdkToU3d.TrackButtonActionWithName("RankButton");
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
        }
    }

    public void ExitResurgenceInterface()
    {
        // Closes the revival screen through its out animation; the flag is cleared first so
        // nothing else on that screen reacts meanwhile.
        if (resurgenceInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            resurgenceInterfaceClickEnable = false;
            resurgenceInterface.GetComponent<Animator>().SetTrigger("ResurgenceInterfaceOut");
        }
    }

    public void VideoResurgenceButtonClick()
    {
        // Revival by video: pauses the countdown, swaps in the property revival button, saves the
        // current local date and time as separate PlayerPrefs fields, sets video reward type 2 and
        // shows the ad. The click flag stays set.
        if (resurgenceInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            resurgenceInterface.GetComponent<ResurgenceInterface>().resurgenceTimeSlider.ResurgenceTimeSliderPause();

            videoResurgenceButton.SetActive(false);
            propertyResurgenceButton.SetActive(true);
            PlayerPrefs.SetInt("lastVideoResurgenceYear", System.DateTime.Now.Year);
            PlayerPrefs.SetInt("lastVideoResurgenceMonth", System.DateTime.Now.Month);
            PlayerPrefs.SetInt("lastVideoResurgenceDay", System.DateTime.Now.Day);
            PlayerPrefs.SetInt("lastVideoResurgenceHour", System.DateTime.Now.Hour);
            PlayerPrefs.SetInt("lastVideoResurgenceMinute", System.DateTime.Now.Minute);
            PlayerPrefs.SetInt("lastVideoResurgenceSecond", System.DateTime.Now.Second);

            MyClass.MyClass_Game_videoRewardEnable = 1;
            MyClass.MyClass_Game_videoRewardType = 2;
            SdkToU3d.ShowUnityAds();
            SdkToU3d.TrackButtonActionWithName("VideoResurgenceButton");
        }
    }

    public void PropertyResurgenceButtonClick()
    {
        // Revival by points: with enough points the cost is paid and saved and the scene reloads;
        // otherwise the countdown stays paused and the property interface opens, using the rating
        // variant only if the player has not rated from it and SdkToU3d reports a comment button.
        if (resurgenceInterfaceClickEnable)
        {
            SdkToU3d.TrackButtonActionWithName("PropertyResurgenceButton");
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            resurgenceInterface.GetComponent<ResurgenceInterface>().resurgenceTimeSlider.ResurgenceTimeSliderPause();
            if (MyClass.MyClass_Game_propertyPoints >= MyClass.MyClass_Game_resurgencePropertyCost)
            {
                resurgenceInterfaceClickEnable = false;
                MyClass.MyClass_Game_propertyPoints -= MyClass.MyClass_Game_resurgencePropertyCost;
                RefreshPropertyPoints();
                GameObject.Find("FadeCanvas").GetComponent<FadeInOut>().SwitchScene("Game");//复活重开
            }
            else
            {
                propertyInterfaceClickEnable = false;
                if (MyClass.MyClass_Game_firstRateFromPropertyInterface == 1)
                {
                    if (SdkToU3d.GetIfHaveACommentButton())
                    {
                        propertyInterface = propertyInterfaceWithRate;
                    }
                    else
                    {
                        propertyInterface = propertyInterfaceWithoutRate;
                    }
                }
                else
                {
                    propertyInterface = propertyInterfaceWithoutRate;
                }
                propertyInterface.SetActive(true);
            }
        }
    }

    public void ExitPropertyInterface()
    {
        // Closing the property interface resumes the revival countdown that the revival buttons
        // paused.
        if (propertyInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            resurgenceInterface.GetComponent<ResurgenceInterface>().resurgenceTimeSlider.ResurgenceTimeSliderRecover();
            propertyInterfaceClickEnable = false;
            propertyInterface.GetComponent<Animator>().SetTrigger("PropertyInterfaceOut");
        }
    }

    public void RateGameButtonClick()
    {
        // One-time rating reward: adds 100 points, saves firstRate as 0 so this button no longer
        // responds, resumes the countdown and closes the interface.
        if (propertyInterfaceClickEnable && MyClass.MyClass_Game_firstRateFromPropertyInterface == 1)//变为不能反复评价版本
        {
            SdkToU3d.RateUs();
            SdkToU3d.TrackButtonActionWithName("RateGameButton");
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            MyClass.MyClass_Game_propertyPoints += 100;
            RefreshPropertyPoints();
            MyClass.MyClass_Game_firstRateFromPropertyInterface = 0;
            PlayerPrefs.SetInt("firstRate", MyClass.MyClass_Game_firstRateFromPropertyInterface);
            resurgenceInterface.GetComponent<ResurgenceInterface>().resurgenceTimeSlider.ResurgenceTimeSliderRecover();
            propertyInterfaceClickEnable = false;
            propertyInterface.GetComponent<Animator>().SetTrigger("PropertyInterfaceOut");
        }
    }

    public void ViewVideoButtonClick()
    {
        // Video for points: reward type 0 is set before the ad shows, and the interface stays
        // open.
        if (propertyInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            MyClass.MyClass_Game_videoRewardEnable = 1;
            MyClass.MyClass_Game_videoRewardType = 0;
            SdkToU3d.ShowUnityAds();
            SdkToU3d.TrackButtonActionWithName("ViewVideoButton");
        }
    }

    public void ShareLinkButtonClick()
    {
        // A shared link earns a reward only while today's share count is under the target; the
        // count rises and is saved on every press, even after rewards stop.
        if (propertyInterfaceClickEnable)
        {
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
            if (MyClass.MyClass_Game_shareNumerToday < MyClass.MyClass_Game_ValidTargetShareNumber)
            {
                if (MyClass.MyClass_Game_localizationLanguageIndex == 0)
                {
                    MyClass.MyClass_Game_weChatShareRewardEnable = 1;
                    MyClass.MyClass_Game_weChatShareRewardType = 0;
                }
                else
                {
                    MyClass.MyClass_Game_facebookShareRewardEnable = 1;
                    MyClass.MyClass_Game_facebookShareRewardType = 0;
                }
            }
            else
            {
                if (MyClass.MyClass_Game_localizationLanguageIndex == 0)
                {
                    MyClass.MyClass_Game_weChatShareRewardEnable = 0;
                }
                else
                {
                    MyClass.MyClass_Game_facebookShareRewardEnable = 0;
                }
            }
            if (MyClass.MyClass_Game_localizationLanguageIndex == 0)
            {
                SdkToU3d.WeChatShare();
            }
            else
            {
                SdkToU3d.FacebookShare();
            }
            SdkToU3d.TrackButtonActionWithName("ShareLinkButton");
            MyClass.MyClass_Game_shareNumerToday++;
            PlayerPrefs.SetInt("shareNumerToday", MyClass.MyClass_Game_shareNumerToday);
        }
    }

    public void FacebookInviteFriendsButtonClick()
    {
        // Invite button; like the other property-interface buttons it needs
        // propertyInterfaceClickEnable.
        if (propertyInterfaceClickEnable)
        {
            SdkToU3d.FacebookInviteFriends();
            SdkToU3d.TrackButtonActionWithName("FacebookInviteFriendsButton");
            MyClass.AudioPlay(soundPlayer, Resources.Load<AudioClip>("Audio/Button"), MyClass.MyClass_Game_soundEnable);
        }
    }
}
