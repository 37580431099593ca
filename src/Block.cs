using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// One block of the column. Child type − 1 is the overlay of a special block. It times the player's
/// stay and shakes before the timeout, slides as a mover (type 2), raises spikes (type 3) and
/// drops away once left behind.
/// </summary>
public class Block : MonoBehaviour
{
    public int blockType;                                           //0普通，1染色，2移动，3尖刺，4冰冻，5属性
    public int blockColor;
    public float playerStayPeriod;                                  //玩家可停留时间
    public float playerStayTimer;
    public bool playerStayTimerEnable;
    public float blockShakePeriod = 1;                              //超时后震动时间
    public float blockShakeTimer;
    public bool blockShakeTimerEnable;
    public bool blockMoveEnable;
    public int mobileBlockDirectionIndex;                           //移动方向，0左，1右
    public float blockMoveTimer;
    public bool spineDetectEnable;
    public float spinePeriod = 1.5f;                                //尖刺升起前的时间

    /// <summary>
    /// A block handed out again by BlockPool starts with fresh timers.
    /// </summary>
    private void OnEnable()
    {
        playerStayTimer = 0;
        playerStayTimerEnable = false;
        blockShakeTimer = 0;
        blockShakeTimerEnable = false;
        blockMoveEnable = false;
        blockMoveTimer = 0;
        spineDetectEnable = false;
        mobileBlockDirectionIndex = Random.Range(0, 2);
    }

    private void Update()
    {
        if (playerStayTimerEnable)
        {
            playerStayTimer += Time.deltaTime;
            // Past the stay the block shakes for blockShakePeriod; only then is the player out of
            // time.
            if (playerStayTimer > playerStayPeriod)
            {
                playerStayTimerEnable = false;
                blockShakeTimer = 0;
                blockShakeTimerEnable = true;
                iTween.ShakePosition(gameObject, iTween.Hash("x", 0.1f, "time", blockShakePeriod));
            }
        }
        if (blockShakeTimerEnable)
        {
            blockShakeTimer += Time.deltaTime;
            if (blockShakeTimer > blockShakePeriod)
            {
                blockShakeTimerEnable = false;
                GameController.Instance.PlayerStayTimeOut();
            }
        }
        if (blockMoveEnable)
        {
            Vector3 lastOffset = MoveOffset(blockMoveTimer, mobileBlockDirectionIndex);
            blockMoveTimer += Time.deltaTime;
            Vector3 offset = MoveOffset(blockMoveTimer, mobileBlockDirectionIndex);
            transform.position += offset - lastOffset;
            // 0 while the mover is back at its start, under the next block.
            GameController.Instance.capJumpPositionState = offset.x == 0 ? 0 : 1;
        }
    }

    /// <summary>
    /// The mover's offset from its start after moving for timer seconds: it rests at the start for
    /// 0.5 s, slides one unit to its side and back, and so on. Cap rides it with the same offsets.
    /// </summary>
    public static Vector3 MoveOffset(float timer, int directionIndex)
    {
        return Mathf.Max(0, Mathf.PingPong(timer, 1.5f) - 0.5f) * (2 * directionIndex - 1) * Vector3.right;
    }

    public void RefreshBlockSprite()
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>("BlockSprite/" + blockColor);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == blockType - 1);
        }
    }

    public void SpineDetect()
    {
        spineDetectEnable = true;
        StartCoroutine(SpineRise());
    }

    private IEnumerator SpineRise()
    {
        yield return new WaitForSeconds(spinePeriod);
        // The spikes come up: a player still standing here is crushed.
        if (spineDetectEnable)
        {
            spineDetectEnable = false;
            playerStayTimerEnable = false;
            GameController.Instance.PlayerDefeatCrush();
            GameController.Instance.playerDeathType = 0;
            GameController.Instance.GameDefeat();
        }
    }

    public void BlockFall()
    {
        blockMoveEnable = false;
        StartCoroutine(Fall());
    }

    private IEnumerator Fall()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + 10 * Vector3.down, "time", 1f, "easetype", iTween.EaseType.easeInQuad));
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);                                //落下后回到方块池
    }
}
