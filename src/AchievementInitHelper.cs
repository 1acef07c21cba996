/*
 * Seeds achievement progress for each map index in the completed level counts, for saves that have
 * no stored achievements yet. For each map it loads that map's list into the manager, adds a share
 * of every incremental achievement's target and saves before moving on.
 */
using UnityEngine;

public class AchievementInitHelper 
{
    static readonly float MAX_AUTOFILL_RATIO = 0.75f;

    /* 
     * Completed levle count must be greater than zero and map's achievements must not be previously unpackaged
     */
    public static bool NeedsUpdate()
    {
        LevelUnlockInfo levelInfo = SaveManager.GetLevelUnlockInfo("Map01");

        bool hasAchievements = SaveManager.HasAchievements("map01");

        return levelInfo != null && levelInfo.LevelStars[0] > 0 && !hasAchievements;
    }

    public static void Update(AchievementManager achievementManager)
    {
        for (int a = 0; a < CommonDataManager.Instance.CommonProgressInfo.CompletedLevelCounts.Length; a++)
        {

            float completionRate = CommonDataManager.Instance.CommonProgressInfo.CompletedLevelCounts[a] / 40f;
            AchievementList achList = Resources.Load<AchievementList>(string.Format("Data/Map{0:D2}/AchievementList", (a + 1)));
            achievementManager.SetAchievementlist(achList);

            foreach (Achievement achievement in achievementManager.GetAchievements())
            {
                if (achievement.strategy == UpdateStrategy.Strategy.INCREMENTAL)
                {
                    // With requiredValue 100 and 20 completed levels the rate is 0.5, so 100 *
                    // 0.75 * 0.5 = 37.5, which truncates to 37 and is added to current progress.
                    int value = (int)(achievement.requiredValue * MAX_AUTOFILL_RATIO * completionRate);
                    achievement.UpdateStatus(new System.Collections.Generic.Dictionary<string, int> { { achievement.key, value } });
                }
            }
            achievementManager.SaveAchievements();
        }
        // A null list skips loading and leaves the manager with no list.
        achievementManager.SetAchievementlist(null);
    }
}
