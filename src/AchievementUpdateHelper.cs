/*
 * Turns game state into status dictionaries and feeds them to the scene's achievement manager,
 * saving afterwards. A key must equal an achievement's key to affect it, because entries without
 * their key are skipped. Both entry points log an error and do nothing when no GamePlayController
 * exists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class AchievementUpdateHelper
{
    protected AchievementUpdateHelper() { }

    public static void UpdateUpgradeStars()
    {
        if (GamePlayController.Instance)
        {
            int sum = 0;
            Dictionary<string, int> upgradeDictionary = new Dictionary<string, int>();

            foreach (var upgradeLine in GamePlayController.Instance.DataManager.UpgradeInfo.UpgradeValues)
            {
                // Each upgrade line yields "upgrade_" plus its key, with the level minus one, so
                // level 1 reports 0.
                upgradeDictionary.Add("upgrade_" + upgradeLine.Key, upgradeLine.Value - 1);
                sum += upgradeLine.Value - 1;
            }
            // Integer division applies at each step: a sum of 30 with 5 items and 5 slots gives 30
            // / 10 / 3 = 1.
            upgradeDictionary.Add("upgrade_all", sum / (GamePlayController.Instance.DataManager.ItemInfoList.ItemInfos.Count
                + GamePlayController.Instance.DataManager.SlotInfoList.SlotInfos.Count) / 3);


            UpdateAchivements(upgradeDictionary);
        }
        else
        {
            Debug.LogError("A GamePlayController is required to perform update");
        }
    }

    public static void UpdateLevelAchievements()
    {
        if (GamePlayController.Instance)
        {
            int[] levelStars = GamePlayController.Instance.DataManager.LevelUnlockInfo.LevelStars;

            // Counts levels with three stars and levels with any stars at all.
            Dictionary<string, int> levelDictionary = new Dictionary<string, int>
            {
                {"3star", levelStars.Where(star => star == 3).Count()},
                {"completedlevels", levelStars.Where(star => star > 0).Count()}
            };

            UpdateAchivements(levelDictionary);
        }
        else
        {
            Debug.LogError("A GamePlayController is required to perform update");
        }
    }

    static void UpdateAchivements(Dictionary<string, int> status)
    {
        AchievementManager achievementManager = Object.FindObjectOfType<AchievementManager>();
        if (achievementManager == null)
        {
            Debug.LogError("AchievementUpdateHelper did NOT find an achievement manager");
        }
        else
        {
            achievementManager.UpdateAchievements(status);
            achievementManager.SaveAchievements();
        }
    }
}
