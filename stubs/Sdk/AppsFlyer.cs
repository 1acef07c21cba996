// Stand-in for the AppsFlyer Unity SDK (the global AppsFlyer class): a plain attribution and
// analytics back end that prints each call as an "[appsflyer] ..." line to stdout.
using System;
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Console.WriteLine("[appsflyer] dev key set");
    }

    public static void setAppID(string appleAppId)
    {
        Console.WriteLine("[appsflyer] app id " + appleAppId);
    }

    public static void init(string devKey, string callbackObjectName)
    {
        Console.WriteLine("[appsflyer] init (callbacks to " + callbackObjectName + ")");
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Console.WriteLine("[appsflyer] " + eventName + " {" + string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value)) + "}");
    }
}
