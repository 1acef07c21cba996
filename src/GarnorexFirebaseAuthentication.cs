using System;
using Firebase.Auth;
using Firebase.Extensions;
using UnityEngine;

/// <summary>
/// The player's Firebase account, shared by the settings popup and the cloud save. Firebase keeps
/// the signed-in user on the device, so a sign-in lasts across launches until SignOut.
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

    /// <summary>
    /// Null while nobody is signed in.
    /// </summary>
    public FirebaseUser GetUserInfo()
    {
        return auth.CurrentUser;
    }

    /// <summary>
    /// Signs in with the Facebook access token. onDone runs on the game's thread and gets null when
    /// Firebase refuses the token or the sign-in is cancelled.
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
