using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonType : MonoBehaviour
{
    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or clicks never reach OnButtonClick.
    /// </summary>
    protected virtual void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnButtonClick);
    }

    protected virtual void OnButtonClick()
    {
    }
}
