/*
 * Wraps the Facebook SDK for sign-in. Awake starts SDK initialization when FB.IsInitialized is
 * false, and OnInitComplete signals app activation once it succeeds. Login, HasLoggedIn,
 * GetUserToken and SignOut read or change the SDK's login state. The login callback logs the
 * outcome before handing the result to the caller.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarnorexFacebook : MonoBehaviour
{
    /// <summary>
    /// Branches are checked in order: a result carrying both an error and raw text is logged as an
    /// error, and one with raw text is logged as success even if it is also cancelled.
    /// </summary>
    protected void Callback(IResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
            Debug.Log("Error Response:\n" + result.Error);
        else if (!string.IsNullOrEmpty(result.RawResult))
            Debug.Log("Success Response:\n" + result.RawResult);
        else if (result.Cancelled)
            Debug.Log("Cancel Response:\n" + result.Cancelled);
        else
            Debug.Log("Empty Response\n");
    }

    public void Login(Action<ILoginResult> onResult)
    {
        var perms = new List<string>() { "public_profile", "email", };
        FB.LogInWithReadPermissions(perms, delegate (ILoginResult loginResult)
        {
            if (!string.IsNullOrEmpty(loginResult.Error))
            {
                Debug.LogError("Facebook Login Error: " + loginResult.Error);
            }
            else if (loginResult.Cancelled)
            {
                Debug.Log("Facebook Login Cancelled");
            }
            else
            {
                Debug.Log("Facebook Login Result: " + loginResult.RawResult);
            }
            // Runs for error, cancel and success alike, so the caller must inspect the result
            // itself.
            onResult.Invoke(loginResult);
        });
    }

    public bool HasLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    /// <summary>
    /// Returns an empty string when no one is logged in.
    /// </summary>
    public string GetUserToken()
    {
        var token = "";
        if(HasLoggedIn())
        {
            token = AccessToken.CurrentAccessToken.TokenString;
        }
        return token;
    }

    public void SignOut()
    {
        Debug.Log("GarnorexFacebook - Signing out...");
        FB.LogOut();
        Debug.Log("GarnorexFacebook - Signed out!");
    }

    void Awake()
    {
        // Check if Facebook SDK is initialized
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(OnInitComplete, OnHideUnity);
        }
    }

    private void OnInitComplete()
    {
        // ActivateApp and the login message run only when IsInitialized is true here; otherwise
        // only the failure is logged, and nothing retries.
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();

            Debug.Log("Facebook SDK is initialized");

            if(FB.IsLoggedIn)
            {
                Debug.Log("Facebook SDK is logged in automatically.");
            }
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
    }
}
