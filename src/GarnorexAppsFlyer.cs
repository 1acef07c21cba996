using UnityEngine;

public class GarnorexAppsFlyer : MonoBehaviour
{
    private static GarnorexAppsFlyer Instance;

    void Start()
    {
        if (!Instance)
        {
            Instance = this;
            AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
            #if UNITY_IOS
            AppsFlyer.setAppID("YOUR_APP_ID");
            #endif
            AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
        }
    }
}
