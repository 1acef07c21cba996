/*
 * Forwards purchases, custom and financial events, and virtual currency changes from
 * GarnorexAnalytics to Facebook App Events; unlike the AppsFlyer adapter it does not handle ad
 * events or user properties. Init and Destroy attach and detach the same five handlers. Each
 * handler catches and logs its own exceptions. Parameter dictionaries hold objects, so strings are
 * passed through without conversion.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarnorexFacebookAnalytics
{
    public void Init()
    {
        GarnorexAnalytics.DelegateLogInAppPurchase += LogInAppPurchase;
        GarnorexAnalytics.DelegateLogCustomEvent += LogCustomEvent;
        GarnorexAnalytics.DelegateLogFinancialCustomEvent += LogFinancialCustomEvent;
        GarnorexAnalytics.DelegateLogEarnVirtualCurrency += LogEarnVirtualCurrency;
        GarnorexAnalytics.DelegateLogSpendVirtualCurrency += LogSpendVirtualCurrency;
    }

    public void Destroy()
    {
        GarnorexAnalytics.DelegateLogInAppPurchase -= LogInAppPurchase;
        GarnorexAnalytics.DelegateLogCustomEvent -= LogCustomEvent;
        GarnorexAnalytics.DelegateLogFinancialCustomEvent -= LogFinancialCustomEvent;
        GarnorexAnalytics.DelegateLogEarnVirtualCurrency -= LogEarnVirtualCurrency;
        GarnorexAnalytics.DelegateLogSpendVirtualCurrency -= LogSpendVirtualCurrency;
    }

    private void LogInAppPurchase(string itemCategory, string itemName, string transactionId, string currencyName, string purchaseDate, string purchaseState, float value, string receipt, string platform)
    {
        try
        {
            // Amount and currency go to LogPurchase as arguments, not as dictionary entries. The
            // remaining strings arrive already replaced with "N/A" when empty.
            var eventToSend = new Dictionary<string, object>
            {
                {"fb_content_type", itemCategory},
                {"fb_description", itemName},
                {"Transaction_ID", transactionId },
                {"Purchase_Date", purchaseDate},
                {"Purchase_State", purchaseState},
                {"Platform", platform},
                {"Device_Info", SystemInfo.deviceModel},
                {"Operating_System", SystemInfo.operatingSystem}
            };
            FB.LogPurchase(value, currencyName, eventToSend);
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
            // Only the string parameters join this shared dictionary; numeric ones are sent as
            // separate events below, each reusing the same dictionary.
            var eventToSend = new Dictionary<string, object>
            {
                {"fb_description", itemName},
            };
            // A string parameter named "fb_description" makes Add throw; the catch logs it and no
            // event is sent.
            if (additionalStringParams != null)
                foreach (var item in additionalStringParams)
                    eventToSend.Add(item.Key, item.Value);

            // Sends one event per call plus one per numeric parameter: eventName "Level" with
            // numeric {"Score": 120} sends "Level_Main" with value, then "Level_Score" with 120.
            // Each double is cast to float, so precision can be lost. An exception partway through
            // leaves the earlier events already sent.
            FB.LogAppEvent($"{eventName}_Main", value, eventToSend);
            if (additionalNumericParams != null)
                foreach (var item in additionalNumericParams)
                    FB.LogAppEvent($"{eventName}_{item.Key}", (float)item.Value, eventToSend);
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
            // Zero or negative amounts send nothing; this handler and the spend handler differ
            // only in the event name.
            if (value > 0)
            {
                var eventToSend = new Dictionary<string, object>()
                {
                    {"fb_content_type", itemCategory},
                    {"fb_description", itemName},
                    {"Virtual_Currency_Name", virtualCurrencyName },
                };
                FB.LogAppEvent("Earn_Virtual_Currency", value, eventToSend);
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
            if (value > 0)
            {
                var eventToSend = new Dictionary<string, object>()
                {
                    {"fb_content_type", itemCategory},
                    {"fb_description", itemName},
                    {"Virtual_Currency_Name", virtualCurrencyName },
                };
                FB.LogAppEvent("Spend_Virtual_Currency", value, eventToSend);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
}
