/*
 * Forwards purchases, custom and financial events, virtual currency changes and user properties to
 * Firebase Analytics. Init attaches six handlers at once but only starts the asynchronous
 * dependency check. The shared isFirebaseInitialized flag turns true only when that check reports
 * Available. Until then every handler returns without sending, so events raised earlier are
 * dropped rather than queued. Destroy detaches the handlers but leaves the flag as it is, and each
 * handler catches and logs its own exceptions.
 */
using Firebase.Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarnorexFirebaseAnalytics
{
    /// <summary>
    /// Read by every handler before sending; a dependency check that never reports Available leaves
    /// it false for the object's lifetime, so all handlers stay no-ops.
    /// </summary>
    private bool isFirebaseInitialized = false;
    
    public void Init()
    {
        GarnorexAnalytics.DelegateLogInAppPurchase += LogInAppPurchase;
        GarnorexAnalytics.DelegateLogCustomEvent += LogCustomEvent;
        GarnorexAnalytics.DelegateLogFinancialCustomEvent += LogFinancialCustomEvent;
        GarnorexAnalytics.DelegateLogEarnVirtualCurrency += LogEarnVirtualCurrency;
        GarnorexAnalytics.DelegateLogSpendVirtualCurrency += LogSpendVirtualCurrency;
        GarnorexAnalytics.DelegateSetUserProperty += SetUserProperty;
        // Handlers are attached before this check completes, so they can be called while the flag
        // is still false.
        GarnorexFirebaseDependencyChecker.Instance.CheckAndFixDependenciesAsync(dependencyStatus =>
        {
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
                // On any status other than Available the flag stays false and only this error is
                // logged; there is no retry here.
                Debug.LogError("Firebase: Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        }, false);
    }

    public void Destroy()
    {
        GarnorexAnalytics.DelegateLogInAppPurchase -= LogInAppPurchase;
        GarnorexAnalytics.DelegateLogCustomEvent -= LogCustomEvent;
        GarnorexAnalytics.DelegateLogFinancialCustomEvent -= LogFinancialCustomEvent;
        GarnorexAnalytics.DelegateLogEarnVirtualCurrency -= LogEarnVirtualCurrency;
        GarnorexAnalytics.DelegateLogSpendVirtualCurrency -= LogSpendVirtualCurrency;
        GarnorexAnalytics.DelegateSetUserProperty -= SetUserProperty;
    }

    private void InitializeFirebase()
    {
        isFirebaseInitialized = true;
    }

    private void LogInAppPurchase(string itemCategory, string itemName, string transactionId, string currencyName, string purchaseDate, string purchaseState, float value, string receipt, string platform)
    {
        try
        {
            if (isFirebaseInitialized)
            {
                // Uses library-defined event and parameter names for the main fields plus four
                // custom keys. The float value widens to the double overload of Parameter.
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddToCart,
                    new Parameter(FirebaseAnalytics.ParameterItemCategory, itemCategory),
                    new Parameter(FirebaseAnalytics.ParameterItemName, itemName),
                    new Parameter(FirebaseAnalytics.ParameterCurrency, currencyName),
                    new Parameter(FirebaseAnalytics.ParameterValue, value),
                    new Parameter(FirebaseAnalytics.ParameterTransactionId, transactionId),
                    new Parameter(FirebaseAnalytics.ParameterStartDate, purchaseDate),
                    new Parameter("Purchase_State", purchaseState),
                    new Parameter("Platform", platform),
                    new Parameter("Device_Info", SystemInfo.deviceModel),
                    new Parameter("Operating_System", SystemInfo.operatingSystem)
                );
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    private void LogFinancialCustomEvent(string eventName, string itemName, float value, Dictionary<string, double> additionalNumericParams, Dictionary<string, string> additionalStringParams)
    {
        LogCustomEvent(eventName, itemName, value, additionalNumericParams, additionalStringParams);
    }

    private void LogCustomEvent(string eventName, string itemName, float value, Dictionary<string, double> additionalNumericParams, Dictionary<string, string> additionalStringParams)
    {
        try
        {
            if (isFirebaseInitialized)
            {
                // Numeric parameters are appended before string ones. Because a list is used, a
                // key repeating one already present is added again rather than throwing as in the
                // AppsFlyer adapter.
                List<Parameter> eventToSend = new List<Parameter>()
                {
                    new Parameter(FirebaseAnalytics.ParameterItemName, itemName),
                    new Parameter(FirebaseAnalytics.ParameterValue, value)
                };

                if (additionalNumericParams != null)
                    foreach (var item in additionalNumericParams)
                        eventToSend.Add(new Parameter(item.Key, item.Value));
                if (additionalStringParams != null)
                    foreach (var item in additionalStringParams)
                        eventToSend.Add(new Parameter(item.Key, item.Value));

                FirebaseAnalytics.LogEvent(eventName, eventToSend.ToArray());
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    private void LogEarnVirtualCurrency(string itemCategory, string itemName, string virtualCurrencyName, float value)
    {
        try
        {
            // Both the amount check and the flag must pass, so a spend or earn of 0, or a call
            // before initialization, sends nothing.
            if (value > 0 && isFirebaseInitialized)
            {
                FirebaseAnalytics.LogEvent(
                    FirebaseAnalytics.EventEarnVirtualCurrency,
                    new Parameter(FirebaseAnalytics.ParameterItemCategory, itemCategory),
                    new Parameter(FirebaseAnalytics.ParameterItemName, itemName),
                    new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, virtualCurrencyName),
                    new Parameter(FirebaseAnalytics.ParameterValue, value)
                );
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    private void LogSpendVirtualCurrency(string itemCategory, string itemName, string virtualCurrencyName, float value)
    {
        try
        {
            if (value > 0 && isFirebaseInitialized)
            {
                FirebaseAnalytics.LogEvent(
                    FirebaseAnalytics.EventSpendVirtualCurrency,
                    new Parameter(FirebaseAnalytics.ParameterItemCategory, itemCategory),
                    new Parameter(FirebaseAnalytics.ParameterItemName, itemName),
                    new Parameter(FirebaseAnalytics.ParameterVirtualCurrencyName, virtualCurrencyName),
                    new Parameter(FirebaseAnalytics.ParameterValue, value)
                );
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// propertyValue arrives as "N/A" when empty, while propertyName is passed exactly as received.
    /// </summary>
    private void SetUserProperty(string propertyName, string propertyValue)
    {
        try
        {
            if (isFirebaseInitialized)
            {
                FirebaseAnalytics.SetUserProperty(propertyName, propertyValue);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
}
