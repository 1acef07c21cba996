/*
 * Wraps the achievement array as the serialization root, so the saved form is one object with a
 * data array. GetAchievementByID searches linearly and returns null when no id matches.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json; 

[Serializable]
[XmlInclude(typeof(Achievement))]
[XmlRoot("AchievementContainer")]
public class AchievementContainer
{
    [JsonProperty(PropertyName = "data")]
    [XmlArray("AchievementContainer")]
    [XmlArrayItem("Achievement")]
    public Achievement[] data;

    public static AchievementContainer Create(Achievement[] achievements)
    {
        return new AchievementContainer{ data = achievements };
    }

    public Achievement GetAchievementByID(string id)
    {
        return Array.Find(data, achievement => achievement.id == id);
    }
}
