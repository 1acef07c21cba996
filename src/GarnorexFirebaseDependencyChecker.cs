/*
 * Runs Firebase's dependency check-and-fix through a lazily created singleton and caches the
 * status. Later calls get the cached status at once unless forceCheck is set. A new check stores
 * task.Result, marks the check done and then calls onDone on the main thread. onDone is also
 * called synchronously when the cached status is used.
 */
using System;
using Firebase;
using Firebase.Extensions;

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
