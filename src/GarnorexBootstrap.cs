using UnityEngine;

/// <summary>
/// The game's start, on the persistent prefab after CommonVariables: prepares the save, connects the
/// analytics back ends and resumes the timed cloud upload of a signed-in player.
/// </summary>
public class GarnorexBootstrap : MonoBehaviour
{
    private GarnorexFirebaseAnalytics firebaseAnalytics;
    private GarnorexFacebookAnalytics facebookAnalytics;
    private GarnorexAppsFlyerAnalytics appsFlyerAnalytics;

    /// <summary>
    /// Runs in Awake, while the prefab is created and before any Start, so the first scene's
    /// scripts already see the first-run defaults. The analytics connect before UpdateVersion, whose
    /// update events they report.
    /// </summary>
    void Awake()
    {
        SaveManager.Init();

        firebaseAnalytics = new GarnorexFirebaseAnalytics();
        facebookAnalytics = new GarnorexFacebookAnalytics();
        appsFlyerAnalytics = new GarnorexAppsFlyerAnalytics();
        firebaseAnalytics.Init();
        facebookAnalytics.Init();
        appsFlyerAnalytics.Init();

        SaveManager.UpdateVersion();

        if (SaveManager.HasSignedIn())
        {
            SaveManager.StartRemoteTimeChecker();
        }
    }

    void OnDestroy()
    {
        firebaseAnalytics.Destroy();
        facebookAnalytics.Destroy();
        appsFlyerAnalytics.Destroy();
    }
}
