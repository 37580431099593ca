using UnityEngine;

/// <summary>
/// The challenge's defeat panel: its buttons answer once it has opened.
/// </summary>
public class ChallengeDefeatInterface : MonoBehaviour
{
    private void OnEnable()
    {
        GameController.Instance.challengeDefeatInterfaceClickEnable = true;
    }
}
