/*
 * Asset holding one map's achievement definitions, with an id index built on enable and inspector
 * totals of the rewards.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "AchivementList", menuName = "Achievement/List", order = 1)]
public class AchievementList : ScriptableObject
{
    public string listName;

    [ReadOnly]
    [HorizontalGroup()]
    public int totalDiamonds;

    [ReadOnly]
    [HorizontalGroup()]
    public int totalCoins;

    public Achievement[] achievements;

    /// <summary>
    /// Filled in OnEnable; HasAchievement and GetAchievementByID depend on it.
    /// </summary>
    Dictionary<string, Achievement> achievementDic;

    void OnEnable()
    {
        // Dictionary.Add throws on a repeated id, so ids in achievements must be unique.
        achievementDic = new Dictionary<string, Achievement>();
        foreach (Achievement achievement in achievements)
        {
            achievementDic.Add(achievement.id, achievement);
        }
    }

    public bool HasAchievement(string id)
    {
        return achievementDic.ContainsKey(id);
    }

    /// <summary>
    /// Returns null for unknown ids instead of throwing.
    /// </summary>
    public Achievement GetAchievementByID(string id)
    {
        if (achievementDic.ContainsKey(id))
        {
            return achievementDic[id];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Sums each achievement's Coin and Diamond rewards into the read-only totals. The totals are
    /// reset first so repeated presses do not count twice.
    /// </summary>
    [Button("Recalculate Total Rewards")]
    [PropertyOrder(-1)]
    public void UpdateRewardTotals()
    {
        totalCoins = 0;
        totalDiamonds = 0;
        
        foreach (var achievement in achievements)
        {
            if(achievement.GetRewards().ContainsKey(MoneyType.Diamond))            
                totalDiamonds += achievement.GetRewards()[MoneyType.Diamond];
            
            
            if(achievement.GetRewards().ContainsKey(MoneyType.Coin))
                totalCoins += achievement.GetRewards()[MoneyType.Coin];

        }
    }
}
