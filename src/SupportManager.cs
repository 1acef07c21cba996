using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Support panel of the settings popup; shown only while signed in, with the user ID the player
/// quotes to support.
/// </summary>
public class SupportManager : MonoBehaviour
{
    public Text UserIDText;

    public void CopyUserID()
    {
        UserIDText.text.CopyToClip();
    }
}
