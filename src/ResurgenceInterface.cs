using UnityEngine;

/// <summary>
/// The revival offer of an endless round. Opening it puts the round's one revival on offer; when
/// its closing animation ends, the result screen follows.
/// </summary>
public class ResurgenceInterface : MonoBehaviour
{
    public ResurgenceTimeSlider resurgenceTimeSlider;

    private void OnEnable()
    {
        GameController.Instance.resurgenceInterfaceClickEnable = true;
        MyClass.MyClass_Game_resurgenceState = 1;                   //本局复活机会已提供
    }

    private void ResurgenceInterfaceOut()
    {
        gameObject.SetActive(false);
        GameController.Instance.accountInterface.SetActive(true);
    }
}
