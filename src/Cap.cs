using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// One of the player's two stacked caps; capPositionIndex 0 is the cap on top. It flies the jumps
/// that GameController sets up, rides the mover and falls at a timeout.
/// </summary>
public class Cap : MonoBehaviour
{
    public int capPositionIndex;                                    //0上帽，1下帽
    public int capType;
    public int capColor;
    public Vector3 capJumpStartPositon;
    public Vector3 capJumpEndPositon;
    public float capJumpPeriod;
    public float capJumpAcceleration;
    public float capMoveJumpPeriod;
    public float capMoveJumpAcceleration;
    public bool capMoveEnable;
    public int mobileCapDirectionIndex;

    private float capMoveTimer;
    private bool capJumping;

    private void Update()
    {
        // Rides the mover: the same offsets as the block, over the same time.
        if (capMoveEnable)
        {
            Vector3 lastOffset = Block.MoveOffset(capMoveTimer, mobileCapDirectionIndex);
            capMoveTimer += Time.deltaTime;
            transform.position += Block.MoveOffset(capMoveTimer, mobileCapDirectionIndex) - lastOffset;
        }
    }

    public void RefreshCapSprite()
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>("CapSprite/" + capType + "_" + capColor);
    }

    public void CapJump()
    {
        StartCoroutine(Fly(capJumpStartPositon, capJumpEndPositon, capJumpPeriod, capJumpAcceleration, false));
    }

    /// <summary>
    /// The jump in place on the mover; a high one lands on the other cap's place.
    /// </summary>
    public void CapMoveJump()
    {
        Vector3 end = GameController.Instance.playerJumpMode == 1 ? OtherCap().transform.position : transform.position;
        StartCoroutine(Fly(transform.position, end, capMoveJumpPeriod, capMoveJumpAcceleration, true));
    }

    public void CapMove()
    {
        capMoveTimer = 0;
        capMoveEnable = true;
    }

    public void CapFall()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + 10 * Vector3.down, "time", 1f, "easetype", iTween.EaseType.easeInQuad));
    }

    /// <summary>
    /// Flies along an arc of the given acceleration. In a high jump only the cap at position 1 is
    /// sent: it brings the other cap to that one's end in the same time, and the two swap places.
    /// The last cap to land ends the jump, once.
    /// </summary>
    private IEnumerator Fly(Vector3 start, Vector3 end, float period, float acceleration, bool moveJump)
    {
        Cap otherCap = OtherCap();
        bool highJump = GameController.Instance.playerJumpMode == 1;
        Vector3 otherStart = otherCap.transform.position;
        Vector3 otherEnd = moveJump ? start : otherCap.capJumpEndPositon;
        capJumping = true;
        for (float t = 0; t < period; t += Time.deltaTime)
        {
            transform.position = Vector3.Lerp(start, end, t / period) + 0.5f * acceleration * t * (period - t) * Vector3.up;
            if (highJump)
            {
                otherCap.transform.position = Vector3.Lerp(otherStart, otherEnd, t / period);
            }
            yield return null;
        }
        transform.position = end;
        if (highJump)
        {
            otherCap.transform.position = otherEnd;
            otherCap.capPositionIndex = capPositionIndex;
            capPositionIndex = 1 - capPositionIndex;
        }
        capJumping = false;
        if (otherCap.capJumping)
        {
            yield break;
        }
        if (!moveJump)
        {
            GameController.Instance.PlayerJumpEnd();
            yield break;
        }
        // After a jump in place the mover, the caps and the stay timer go on, and taps open again.
        Block block = GameController.Instance.blockList[GameController.Instance.currentTargetBlockIndex];
        block.blockMoveEnable = true;
        block.playerStayTimerEnable = true;
        capMoveEnable = true;
        otherCap.capMoveEnable = true;
        GameController.Instance.screenClickEnable = true;
    }

    private Cap OtherCap()
    {
        Cap otherCap = transform.parent.GetChild(0).GetComponent<Cap>();
        return otherCap == this ? transform.parent.GetChild(1).GetComponent<Cap>() : otherCap;
    }
}
