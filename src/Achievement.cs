/*
 * Holds one achievement's definition and progress, and the rules that advance it. Only id,
 * currentValue and status are written by the XML and JSON serializers; key, requiredValue,
 * strategy, message data and rewards are skipped and must be filled from a definition entry after
 * loading. UpdateStatus lazily builds an UpdateStrategy matching the strategy field, which reads
 * the achievement's key from a status dictionary and writes back a currentValue capped at
 * requiredValue. AchievementIDComparer makes collections treat two instances with the same id as
 * one achievement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using Sirenix.OdinInspector;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Achievement
{
    [System.Xml.Serialization.XmlElement("id")]
    [JsonProperty(PropertyName = "id")]
    public string id;

    [HideInInspector]
    [System.Xml.Serialization.XmlElement("current")]
    [JsonProperty(PropertyName = "val")]
    public int currentValue;

    [System.Xml.Serialization.XmlIgnore]
    [HideInInspector]
    [JsonIgnore] 
    public UpdateStrategy.Strategy strategy = UpdateStrategy.Strategy.NONINCREMENTAL;

    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore] 
    public string key;

    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore] 
    public int requiredValue;

    [HideInInspector]
    [System.Xml.Serialization.XmlElement("status")]
    [JsonProperty(PropertyName = "stat")]
    public Status status;

    /// <summary>
    /// The numbering matches GetMessage: slot {0} is requiredValue, and element a of this array
    /// fills slot {a+1}.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore] 
    [TooltipAttribute("Format index starts from 1 ( Zero is for the required value )")]
    public string[] messageParameters = new string[] { };

    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore] 
    [ValueDropdown("GetMessageKeyList")]
    public string messageKey;
    [System.Xml.Serialization.XmlIgnore]
    [JsonIgnore] 
    public Reward[] rewards;
    
    /// <summary>
    /// Built on the first UpdateStatus call and then reused, so later changes to the strategy field
    /// do not replace it.
    /// </summary>
    UpdateStrategy updateStrategy;

    public enum Status
    {
        UNACCOMPLISHED, ACCOMPLISHED, CLAIMED
    }

    /// <summary>
    /// Does nothing when the dictionary lacks this achievement's key, because UpdateStrategy.Update
    /// checks for the key before applying.
    /// </summary>
    public void UpdateStatus(Dictionary<string, int> status)
    {
        if (updateStrategy == null)
        {
            updateStrategy = UpdateStrategy.Create(strategy, this);
        }

        updateStrategy.Update(status);
    }

    public bool IsAchieved()
    {
        return currentValue >= requiredValue;
    }

    /// <summary>
    /// Each parameter is translated when a translation exists and is otherwise used as written. If
    /// messageKey has no translation, the id is returned unformatted.
    /// </summary>
    public string GetMessage()
    {
        List<string> formaterList = new List<string>();
        formaterList.Add(Convert.ToString(requiredValue));

        for (int a = 0; a < messageParameters.Length; a++)
        {
            string parameterString = I2.Loc.LocalizationManager.GetTranslation(messageParameters[a]);
            formaterList.Add(string.IsNullOrEmpty(parameterString) ? messageParameters[a] : parameterString);
        }
        
        string message =I2.Loc.LocalizationManager.GetTranslation(messageKey);
        if (string.IsNullOrEmpty(message)) return id ;

        message = string.Format(message, formaterList.ToArray());
        
        return LocalizationManager.IsRight2Left ? LocalizationManager.ApplyRTLfix(message) : message;
    }

    /// <summary>
    /// Dictionary.Add throws if two rewards share a MoneyType, so each type may appear only once in
    /// rewards.
    /// </summary>
    public Dictionary<MoneyType, int> GetRewards()
    {
        var reward = new Dictionary<MoneyType, int>();
        foreach(Reward r in rewards)
        {
            reward.Add(r.type, r.amount);
        }
        return reward;
    }

    /// <summary>
    /// The copy takes only progress and update fields, so messageKey stays null, messageParameters
    /// stays empty and rewards stays null. Messages and rewards are therefore read from the list
    /// entry with the same id.
    /// </summary>
    public Achievement Clone()
    {
        return new Achievement { id = this.id, status = this.status, key = this.key, requiredValue = this.requiredValue, strategy = strategy, currentValue = currentValue };
    }

    List<string> GetMessageKeyList()
    {
        return LocalizationManager.GetTermsList().Where(t => t.StartsWith("Achievement")).ToList();
    }
}

public abstract class UpdateStrategy
{
    protected Achievement achievement;

    public enum Strategy
    {
        INCREMENTAL, NONINCREMENTAL
    }

    public UpdateStrategy(Achievement achievement)
    {
        this.achievement = achievement;
    }

    public static UpdateStrategy Create(Strategy strategy, Achievement achievement)
    {
        switch (strategy)
        {
            case Strategy.INCREMENTAL:
                return new IncrementalUpdate(achievement);
            case Strategy.NONINCREMENTAL:
                return new NonIncrementalUpdate(achievement);

        }
        throw new ArgumentException("Proper Update Strategy must be provided.");
    }

    public void Update(Dictionary<string, int> status)
    {
        if (status.ContainsKey(achievement.key))
        {
            ApplyUpdate(status);
        }
    }

    protected abstract void ApplyUpdate(Dictionary<string, int> status);
}

public class NonIncrementalUpdate : UpdateStrategy
{
    public NonIncrementalUpdate(Achievement achievement) : base(achievement) { }

    protected override void ApplyUpdate(Dictionary<string, int> status)
    {
        // Only a reading at least as high as the current value is taken, and it is capped at
        // requiredValue. With current 3 and required 10, a reading of 7 gives 7, a reading of 2
        // keeps 3 and a reading of 15 gives 10.
        if (achievement.currentValue <= status[achievement.key])
        {
            achievement.currentValue = Mathf.Min(achievement.requiredValue, status[achievement.key]);
        }
    }
}

public class IncrementalUpdate : UpdateStrategy
{
    public IncrementalUpdate(Achievement achievement) : base(achievement) { }

    protected override void ApplyUpdate(Dictionary<string, int> status)
    {
        // Adds the reading to the stored value and caps the total: current 8, required 10 and a
        // reading of 5 give 10.
        achievement.currentValue = Mathf.Min(achievement.requiredValue, achievement.currentValue + status[achievement.key]);
    }
}

public class AchievementIDComparer : IEqualityComparer<Achievement>
{
    public bool Equals(Achievement x, Achievement y)
    {
        return x.id.Equals(y.id);
    }

    public int GetHashCode(Achievement obj)
    {
        return obj.id.GetHashCode();
    }
}
