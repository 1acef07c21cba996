/*
 * Passes the shown user ID text to the CopyToClip string extension.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupportManager : MonoBehaviour
{
    public Text UserIDText;

    public void CopyUserID()
    {
        UserIDText.text.CopyToClip();
    }
}
