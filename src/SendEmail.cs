using System;
using UnityEngine;

/// <summary>
/// Opens a support mail addressed to EmailAddress whose body carries the player's Firebase user ID.
/// </summary>
public class SendEmail : MonoBehaviour
{
    public string EmailAddress;
    public string Subject;

    private string firebaseID;

    public string FirebaseID
    {
        set { firebaseID = value; }
    }

    /// <summary>
    /// Called by the support button. Subject and body are escaped, so spaces and line breaks survive
    /// the mailto link.
    /// </summary>
    public void SendMail()
    {
        string body = "User ID: " + firebaseID + "\n\n";
        Application.OpenURL("mailto:" + EmailAddress + "?subject=" + Uri.EscapeDataString(Subject) + "&body=" + Uri.EscapeDataString(body));
    }
}
