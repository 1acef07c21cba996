using System;
using System.Collections.Generic;
using Firebase.Extensions;
using Firebase.RemoteConfig;
using UnityEngine;

/// <summary>
/// Hands the fetched remote config to the BaseConfig components on this object and its children.
/// A config's key is its class name without "Config", in lower case: GeneralConfig gets "general".
/// </summary>
public class RemoteConfigContainer : MonoBehaviour
{
    private static Dictionary<string, BaseConfig> configs = new Dictionary<string, BaseConfig>();

    void Awake()
    {
        FirebaseRemoteConfig remoteConfig = FirebaseRemoteConfig.DefaultInstance;

        // A failed fetch still activates and applies, so the configs get the values active before.
        remoteConfig.FetchAsync(TimeSpan.Zero).ContinueWithOnMainThread(fetchTask =>
        {
            if (fetchTask.IsFaulted)
            {
                Debug.LogWarning("RemoteConfigContainer - Fetch failed: " + fetchTask.Exception);
            }

            remoteConfig.ActivateAsync().ContinueWithOnMainThread(activateTask =>
            {
                SetConfigValues(remoteConfig);
            });
        });
    }

    private void SetConfigValues(FirebaseRemoteConfig remoteConfig)
    {
        SerializableDictionary<string, string> configValues = new SerializableDictionary<string, string>();
        foreach (string key in remoteConfig.Keys)
        {
            configValues[key] = remoteConfig.GetValue(key).StringValue;
        }

        foreach (BaseConfig config in GetComponentsInChildren<BaseConfig>(true))
        {
            string configKey = config.GetType().Name.Replace("Config", "").ToLowerInvariant();
            config.SetConfigValues(configKey, configValues);
            configs[configKey] = config;
        }
    }

    public static T GetConfig<T>(string key) where T : BaseConfig
    {
        return (T)configs[key];
    }
}
