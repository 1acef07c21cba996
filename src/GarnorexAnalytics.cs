/*
 * Static fan-out point for analytics: callers use the static methods, and each backend adapter
 * attaches a handler to the matching public delegate field, so one call reaches every attached
 * backend. Every logging method returns silently when its delegate has no subscriber, so calls
 * made before any adapter's Init do nothing. Most methods then replace null or empty strings with
 * "N/A" before invoking. Numbers and the optional parameter dictionaries pass through unchanged.
 */
using System.Collections.Generic;

public class GarnorexAnalytics
{
    /// <summary>
    /// The AppsFlyer adapter sends a member's ToString as the event name, so Ad_Click is sent as
    /// "Ad_Click" and renaming a member renames the event.
    /// </summary>
    public enum AdCondition
    {
        Ad_Impression,
        Ad_Click,
        Ad_Rewarded
    }

    public enum ErrorSeverity
    {
        Critical,
        Debug,
        Error,
        Info,
        Undefined,
        Warning
    }

    /// <summary>
    /// The field below is a multicast delegate: each adapter's += adds a handler, and one
    /// invocation runs them in subscription order. An exception escaping a handler would skip the
    /// later ones; the AppsFlyer, Facebook and Firebase adapters catch their own.
    /// </summary>
    public delegate void LogAdRevenueDelegate(AdCondition adEvent, Dictionary<string, double> additionalNumericParams = null, Dictionary<string, string> additionalStringParams = null);
    public static LogAdRevenueDelegate DelegateLogAdEvent;
    public static void LogAdEvent(AdCondition adEvent, Dictionary<string, double> additionalNumericParams = null, Dictionary<string, string> additionalStringParams = null)
    {
        // Nothing is normalized here: the dictionaries, even null ones, go to subscribers as
        // given.
        if (DelegateLogAdEvent != null)
            DelegateLogAdEvent(adEvent, additionalNumericParams, additionalStringParams);
    }

    public delegate void LogInAppPurchaseDelegate(string itemCategory, string itemName, string transactionId, string currencyName, string purchaseDate, string purchaseState, float value, string receipt, string platform);
    public static LogInAppPurchaseDelegate DelegateLogInAppPurchase;
    /// <summary>
    /// The iOS and Android entry points differ only in the platform string; the private method does
    /// the subscriber check and normalization for both.
    /// </summary>
    public static void LogInAppPurchaseIOS(string itemCategory, string itemName, string transactionId, string currencyName, string purchaseDate, string purchaseState, float value, string receipt)
    {
        LogInAppPurchase(itemCategory, itemName, transactionId, currencyName, purchaseDate, purchaseState, value, receipt, "IOS");
    }
    public static void LogInAppPurchaseAndroid(string itemCategory, string itemName, string transactionId, string currencyName, string purchaseDate, string purchaseState, float value, string receipt)
    {
        LogInAppPurchase(itemCategory, itemName, transactionId, currencyName, purchaseDate, purchaseState, value, receipt, "Android");
    }
    private static void LogInAppPurchase(string itemCategory, string itemName, string transactionId, string currencyName, string purchaseDate, string purchaseState, float value, string receipt, string platform)
    {
        // After these calls all eight string arguments are non-empty, e.g. a receipt of "" reaches
        // subscribers as "N/A". value is not checked, so 0 or a negative amount still goes
        // through.
        if (DelegateLogInAppPurchase != null)
        {
            CheckIsNullOrEmpty(ref itemCategory);
            CheckIsNullOrEmpty(ref itemName);
            CheckIsNullOrEmpty(ref transactionId);
            CheckIsNullOrEmpty(ref currencyName);
            CheckIsNullOrEmpty(ref purchaseDate);
            CheckIsNullOrEmpty(ref purchaseState);
            CheckIsNullOrEmpty(ref receipt);
            CheckIsNullOrEmpty(ref platform);
            DelegateLogInAppPurchase(itemCategory, itemName, transactionId, currencyName, purchaseDate, purchaseState, value, receipt, platform);
        }
    }

    public delegate void LogFinancialCustomEventDelegate(string eventName, string itemName, float value, Dictionary<string, double> additionalNumericParams = null, Dictionary<string, string> additionalStringParams = null);
    public static LogFinancialCustomEventDelegate DelegateLogFinancialCustomEvent;
    /// <summary>
    /// Its own delegate lets subscribers attach to financial events apart from LogCustomEvent; the
    /// AppsFlyer, Facebook and Firebase adapters forward both to one handler. Only the two names
    /// are normalized.
    /// </summary>
    public static void LogFinancialCustomEvent(string eventName, string itemName, float value, Dictionary<string, double> additionalNumericParams = null, Dictionary<string, string> additionalStringParams = null)
    {
        if (DelegateLogFinancialCustomEvent != null)
        {
            CheckIsNullOrEmpty(ref eventName);
            CheckIsNullOrEmpty(ref itemName);
            DelegateLogFinancialCustomEvent(eventName, itemName, value, additionalNumericParams, additionalStringParams);
        }
    }

    public delegate void LogCustomEventDelegate(string eventName, string itemName, float value, Dictionary<string, double> additionalNumericParams = null, Dictionary<string, string> additionalStringParams = null);
    public static LogCustomEventDelegate DelegateLogCustomEvent;
    public static void LogCustomEvent(string eventName, string itemName, float value, Dictionary<string, double> additionalNumericParams = null, Dictionary<string, string> additionalStringParams = null)
    {
        if (DelegateLogCustomEvent != null)
        {
            CheckIsNullOrEmpty(ref eventName);
            CheckIsNullOrEmpty(ref itemName);
            DelegateLogCustomEvent(eventName, itemName, value, additionalNumericParams, additionalStringParams);
        }
    }

    /// <summary>
    /// Value is forwarded as given; the Firebase and Facebook adapters drop zero or negative
    /// amounts, so spending is expressed as a positive value on the spend event, not a negative earn.
    /// </summary>
    public delegate void LogEarnVirtualCurrencyDelegate(string itemCategory, string itemName, string virtualCurrencyName, float value);
    public static LogEarnVirtualCurrencyDelegate DelegateLogEarnVirtualCurrency;
    public static void LogEarnVirtualCurrency(string itemCategory, string itemName, string virtualCurrencyName, float value)
    {
        if (DelegateLogEarnVirtualCurrency != null)
        {
            CheckIsNullOrEmpty(ref itemCategory);
            CheckIsNullOrEmpty(ref itemName);
            CheckIsNullOrEmpty(ref virtualCurrencyName);
            DelegateLogEarnVirtualCurrency(itemCategory, itemName, virtualCurrencyName, value);
        }
    }

    public delegate void LogSpendVirtualCurrencyDelegate(string itemCategory, string itemName, string virtualCurrencyName, float value);
    public static LogSpendVirtualCurrencyDelegate DelegateLogSpendVirtualCurrency;
    public static void LogSpendVirtualCurrency(string itemCategory, string itemName, string virtualCurrencyName, float value)
    {
        if (DelegateLogSpendVirtualCurrency != null)
        {
            CheckIsNullOrEmpty(ref itemCategory);
            CheckIsNullOrEmpty(ref itemName);
            CheckIsNullOrEmpty(ref virtualCurrencyName);
            DelegateLogSpendVirtualCurrency(itemCategory, itemName, virtualCurrencyName, value);
        }
    }

    public delegate void LogCustomErrorDelegate(ErrorSeverity severity, string logMessage);
    public static LogCustomErrorDelegate DelegateLogCustomError;
    public static void LogCustomError(ErrorSeverity severity, string logMessage)
    {
        if (DelegateLogCustomError != null)
        {
            CheckIsNullOrEmpty(ref logMessage);
            DelegateLogCustomError(severity, logMessage);
        }
    }

    public delegate void SetUserPropertyDelegate(string propertyName, string propertyValue);
    public static SetUserPropertyDelegate DelegateSetUserProperty;
    public static void SetUserProperty(string propertyName, string propertyValue)
    {
        if (DelegateSetUserProperty != null)
        {
            // Only the value is normalized: a null or empty propertyName passes unchanged, while a
            // null or empty propertyValue becomes "N/A", so a null value never reaches
            // subscribers.
            CheckIsNullOrEmpty(ref propertyValue);
            DelegateSetUserProperty(propertyName, propertyValue);
        }
    }

    /// <summary>
    /// Works through ref so the caller's parameter is replaced in place; null and "" both become
    /// "N/A", so subscribers cannot tell them apart.
    /// </summary>
    private static void CheckIsNullOrEmpty(ref string str)
    {
        if(string.IsNullOrEmpty(str))
        {
            str = "N/A";
        }
    }
}
