using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the single-purpose buttons: hooks the Button on the same object to OnButtonClick, so a
/// subclass only says what a click does.
/// </summary>
[RequireComponent(typeof(Button))]
public class ButtonType : MonoBehaviour
{
    protected virtual void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClick);
    }

    protected virtual void OnButtonClick()
    {
    }
}
