using System;
using UnityEngine;

/// <summary>
/// Base class for server-driven feature configs. Subclasses read their own keys with configKey as
/// the prefix.
/// </summary>
public class BaseConfig : MonoBehaviour  
{
    //This should be the first method to be called while configuring the class
    //Since we need the enabled value of the config, SetConfigValues function always should setted at the first line 
    [HideInInspector]
    public bool Enabled;

    /// <summary>
    /// Every custom config should override this method to allow us to control the origins of the config value
    /// </summary>
    /// <param name="configKey"> Key of the config coming from server</param>
    /// <param name="campaignDic"> Configs coming from server as key and string pairs in a dictionary */</param>
    /// <param name="additionalParams"> All constructors can be accesed by this method for more complicated usages. Do not forget to cast types.</param>
    public virtual void SetConfigValues(string configKey, SerializableDictionary<string, string> campaignDic, string[] additionalParams = null)
    {
        // Indexing the dictionary throws if "<configKey>_enabled" is missing. For example,
        // configKey "general" needs the key "general_enabled".
        Enabled = ConvertBool(campaignDic[$"{configKey}_enabled"]);
    }

    /// <summary>
    /// Convert string to bool
    /// </summary>
    /// <param name="boolString">Sting to be converted to bool</param>
    /// <returns></returns>
    protected bool ConvertBool(string boolString)
    {
        // Any text that does not parse as a bool, including null, yields false.
        bool result = false;
        bool.TryParse(boolString, out result);
        return result;
    }

    /// <summary>
    /// Convert string to int
    /// </summary>
    /// <param name="intString">Sting to be converted to int</param>
    /// <returns></returns>
    protected int ConvertInt(string intString)
    {
        // When parsing fails, TryParse sets result to 0, so unparsable input returns 0, not -1.
        int result = -1;
        int.TryParse(intString, out result);
        return result;
    }

    /// <summary>
    /// Convert string to decimal
    /// </summary>
    /// <param name="decimalString">Sting to be converted to decimal</param>
    /// <returns></returns>
    protected decimal ConvertDecimal(string decimalString)
    {
        // As with ConvertInt, a failed parse leaves 0, not the -1 set here.
        decimal result = new decimal(-1);
        decimal.TryParse(decimalString, out result);
        return result;
    }
}
