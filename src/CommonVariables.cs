/*
 * Holds shared flags reachable through a static Instance. The first instance to wake claims
 * Instance, and every instance resets InitiatedPurchaseFrom.
 */
using UnityEngine;

public class CommonVariables : MonoBehaviour {
    public static CommonVariables Instance;

    [HideInInspector]
    public bool IsCampaignPopUpShown;
    [HideInInspector]
    public string InitiatedPurchaseFrom;
    [HideInInspector]
    public bool IsFirstOpen;

    void Awake () {
        if (!Instance) {
            Instance = this;
        }
        InitiatedPurchaseFrom = "Nowhere";
    }
}
