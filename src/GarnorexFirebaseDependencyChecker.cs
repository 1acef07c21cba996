using System;
using Firebase;
using Firebase.Extensions;

/// <summary>
/// Firebase's dependency check, shared by every part of the game that uses Firebase: it runs once
/// and later callers get the status it found.
/// </summary>
public class GarnorexFirebaseDependencyChecker
{
    private static GarnorexFirebaseDependencyChecker instance;

    public static GarnorexFirebaseDependencyChecker Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GarnorexFirebaseDependencyChecker();
            }
            return instance;
        }
    }

    private bool hasChecked = false;
    private DependencyStatus dependencyStatus;

    /// <summary>
    /// onDone runs on the game's thread. With forceCheck the check runs again even when a status
    /// is already known.
    /// </summary>
    public void CheckAndFixDependenciesAsync(Action<DependencyStatus> onDone, bool forceCheck)
    {
        if (hasChecked && !forceCheck)
        {
            onDone(dependencyStatus);
            return;
        }

        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
        {
            dependencyStatus = task.Result;
            hasChecked = true;
            onDone(dependencyStatus);
        });
    }
}
