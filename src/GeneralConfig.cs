/*
 * After the base class sets Enabled, reads three more feature flags from the server config
 * dictionary, using keys built from configKey plus fixed suffixes. Values that do not parse as
 * booleans become false.
 */
using UnityEngine;

public class GeneralConfig : BaseConfig
{
    [HideInInspector]
    public bool DailyBonusPushEnabled, CloudSaveEnabled, MenuTutorialEnabled;
    public override void SetConfigValues(string configKey, SerializableDictionary<string, string> campaignDic, string[] additionalParams = null)
    {
        base.SetConfigValues(configKey, campaignDic, additionalParams);
        DailyBonusPushEnabled = ConvertBool(campaignDic[$"{configKey}_daily_bonus_push"]);
        CloudSaveEnabled = ConvertBool(campaignDic[$"{configKey}_cloudsave_enabled"]);
        MenuTutorialEnabled = ConvertBool(campaignDic[$"{configKey}_menu_tutorial_enabled"]);
    }
}
