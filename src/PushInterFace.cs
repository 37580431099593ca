using UnityEngine;

/// <summary>
/// The push panel, shown when the application pauses during play. Its buttons call
/// GameController.RestartButtonClickForPush and MenuButtonClick1.
/// </summary>
public class PushInterFace : MonoBehaviour
{
}
