using System;
using Firebase.Auth;
using Firebase.Extensions;
using UnityEngine;

/// <summary>
/// Firebase keeps the signed-in user on the device, so a sign-in lasts across launches until
/// SignOut.
/// </summary>
public class GarnorexFirebaseAuthentication
{
    private static GarnorexFirebaseAuthentication instance;

    private FirebaseAuth auth;

    private GarnorexFirebaseAuthentication()
    {
        auth = FirebaseAuth.DefaultInstance;
    }

    public static GarnorexFirebaseAuthentication GetInstance()
    {
        if (instance == null)
        {
            instance = new GarnorexFirebaseAuthentication();
        }
        return instance;
    }

    public bool HasUserInfo()
    {
        return auth.CurrentUser != null;
    }

    public FirebaseUser GetUserInfo()
    {
        return auth.CurrentUser;
    }

    /// <summary>
    /// onDone runs on the game's thread and gets null when the sign-in fails or is cancelled.
    /// </summary>
    public void SigninWithFacebook(string fbAccessToken, Action<SignInResult> onDone)
    {
        Credential credential = FacebookAuthProvider.GetCredential(fbAccessToken);

        auth.SignInWithCredentialAsync(credential).ContinueWithOnMainThread(task =>
        {
            if (task.IsCanceled || task.IsFaulted)
            {
                Debug.LogError("GarnorexFirebaseAuthentication - Sign in failed: " + task.Exception);
                onDone(null);
                return;
            }

            onDone(new SignInResult(task.Result));
        });
    }

    public void SignOut()
    {
        Debug.Log("GarnorexFirebaseAuthentication - Signing out...");
        auth.SignOut();
    }
}
