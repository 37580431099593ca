using UnityEngine;

/// <summary>
/// The points panel, with or without the rate button: its buttons answer once it has opened, and
/// it closes when its closing animation ends.
/// </summary>
public class PropertyInterface : MonoBehaviour
{
    private void OnEnable()
    {
        GameController.Instance.propertyInterfaceClickEnable = true;
    }

    private void PropertyInterfaceOut()
    {
        gameObject.SetActive(false);
    }
}
