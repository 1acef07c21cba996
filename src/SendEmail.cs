/*
 * Opens a mailto link whose subject and body are percent-escaped; the body carries the user ID
 * that the write-only FirebaseID property stored beforehand, or nothing after the label if it was
 * never set.
 */
using System;
using UnityEngine;

public class SendEmail : MonoBehaviour
{
    public string EmailAddress;
    public string Subject;

    private string firebaseID;

    public string FirebaseID
    {
        set { firebaseID = value; }
    }

    public void SendMail()
    {
        string body = "User ID: " + firebaseID + "\n\n";
        Application.OpenURL("mailto:" + EmailAddress + "?subject=" + Uri.EscapeDataString(Subject) + "&body=" + Uri.EscapeDataString(body));
    }
}
