/*
 * Forwards the shared analytics calls to AppsFlyer as rich events whose parameters are all
 * strings. Init attaches four handlers to the static delegates of GarnorexAnalytics, and Destroy
 * detaches the same four. Calling Init twice without Destroy attaches them twice, so each event
 * would be sent twice. Each handler builds a string dictionary and converts numbers with ToString.
 * Each handler also catches and logs any exception, so a failed event is dropped without stopping
 * other subscribers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarnorexAppsFlyerAnalytics
{
    public void Init()
    {
        GarnorexAnalytics.DelegateLogAdEvent += LogAdEvent;
        GarnorexAnalytics.DelegateLogInAppPurchase += LogInAppPurchase;
        GarnorexAnalytics.DelegateLogFinancialCustomEvent += LogFinancialCustomEvent;
        GarnorexAnalytics.DelegateLogCustomEvent += LogCustomEvent;
    }
    public void Destroy()
    {
        GarnorexAnalytics.DelegateLogAdEvent -= LogAdEvent;
        GarnorexAnalytics.DelegateLogInAppPurchase -= LogInAppPurchase;
        GarnorexAnalytics.DelegateLogFinancialCustomEvent -= LogFinancialCustomEvent;
        GarnorexAnalytics.DelegateLogCustomEvent -= LogCustomEvent;
    }

    private void LogAdEvent(GarnorexAnalytics.AdCondition adEvent, Dictionary<string, double> additionalNumericParams = null, Dictionary<string, string> additionalStringParams = null)
    {
        try
        {
            // String parameters are copied first and numeric ones second with Dictionary.Add, so a
            // key present in both throws; the catch below logs it and nothing is sent.
            var eventToSend = new Dictionary<string, string>();
            if (additionalStringParams != null)
                foreach (var item in additionalStringParams)
                    eventToSend.Add(item.Key, item.Value);
            if (additionalNumericParams != null)
                foreach (var item in additionalNumericParams)
                    eventToSend.Add(item.Key, item.Value.ToString());
            AppsFlyer.trackRichEvent(adEvent.ToString(), eventToSend);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    private void LogInAppPurchase(string itemCategory, string itemName, string transactionId, string currencyName, string purchaseDate, string purchaseState, float value, string receipt, string platform)
    {
        try
        {
            // Fixed AppsFlyer keys plus device details read at send time. value.ToString() follows
            // the current culture, so 4.99 can be sent as "4,99".
            var eventToSend = new Dictionary<string, string>
            {
                {"af_description", itemName},
                {"af_content_type", itemCategory },
                {"af_content_id", transactionId },
                {"af_currency", currencyName},
                {"af_date_a", purchaseDate},
                {"af_success", purchaseState},
                {"af_revenue", value.ToString()},
                {"af_validated", "true"},
                {"Platform", platform},
                {"Device_Info", SystemInfo.deviceModel},
                {"Operating_System", SystemInfo.operatingSystem}
            };
            AppsFlyer.trackRichEvent("af_purchase", eventToSend);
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
            // The two fixed keys go in first. An additional parameter named "af_description" or
            // "af_value", or the same key in both dictionaries, makes Add throw, and the whole
            // event is dropped after logging.
            var eventToSend = new Dictionary<string, string>
            {
                {"af_description", itemName},
                {"af_value", value.ToString()},
            };
            if (additionalStringParams != null)
                foreach (var item in additionalStringParams)
                    eventToSend.Add(item.Key, item.Value);
            if (additionalNumericParams != null)
                foreach (var item in additionalNumericParams)
                    eventToSend.Add(item.Key, item.Value.ToString());

            AppsFlyer.trackRichEvent(eventName, eventToSend);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
}
