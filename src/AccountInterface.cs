using UnityEngine;

/// <summary>
/// The result screen. A round started from it starts without a revival used.
/// </summary>
public class AccountInterface : MonoBehaviour
{
    private void OnEnable()
    {
        GameController.Instance.accountInterfaceClickEnable = true;
        MyClass.MyClass_Game_resurgenceState = 0;
    }
}
