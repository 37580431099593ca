using UnityEngine;

/// <summary>
/// The challenge's win panel: its buttons answer once it has opened.
/// </summary>
public class ChallengeWinInterface : MonoBehaviour
{
    private void OnEnable()
    {
        GameController.Instance.challengeWinInterfaceClickEnable = true;
    }
}
