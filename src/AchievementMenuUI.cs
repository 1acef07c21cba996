/*
 * Popup listing achievements in two containers. Each time it opens, it destroys the existing rows
 * and builds new ones: accomplished entries go to the claim container, unaccomplished ones go to
 * the main container, and claimed entries are left out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class AchievementMenuUI : PopUpMenu
{
    public GameObject claimContainer;
    public GameObject achievementContainer;

    [Header("External Dependencies")]
    public GameObject achievementRowPrefab;
    AchievementManager achievementManager;

    bool initialFlag;

    protected override void Awake()
    {
        base.Awake();
        achievementManager = FindObjectOfType<AchievementManager>();
    }

    public override void OnShow()
    {
        base.OnShow();
        RemoveContainers();
        FillContainers();
    }

    private void RemoveContainers()
    {

        // Destroy is deferred until the end of the frame, so the old rows are still children while
        // this loop runs.
        foreach (Transform child in claimContainer.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in achievementContainer.transform)
        {
            Destroy(child.gameObject);
        }
    }

    void FillContainers()
    {
        // Rewards are read from the definition list because the progress copies carry none.
        var defaultList  = achievementManager.defaultAchievementList;
        Achievement[] achievements = achievementManager.GetAchievements();
        
        /* Divide achievements up */
        var acquiredAchievementList = achievements.Where(a => a.status == Achievement.Status.ACCOMPLISHED)
                                        .ToList();
        // Sorted by progress ratio, highest first; ties are ordered by reward weight, smallest
        // first.
        var unacquiredAchievementList = achievements.Where(a => a.status == Achievement.Status.UNACCOMPLISHED)
                                        .OrderByDescending(a => (((float)a.currentValue) / a.requiredValue))
                                        .ThenBy(a => {
                                            var rewards = defaultList.GetAchievementByID(a.id).GetRewards();
                                            int creditReward = rewards.ContainsKey(MoneyType.Coin) ? rewards[MoneyType.Coin] : 0;
                                            int diamondReward = rewards.ContainsKey(MoneyType.Diamond) ? rewards[MoneyType.Diamond] : 0;
                                            // A diamond weighs as 1500 coins here, so 200 coins
                                            // plus 1 diamond gives 1700.
                                            return creditReward + diamondReward * 1500;
                                        }).ToList(); 
                                    
        acquiredAchievementList.ForEach(a  => CreateNewRow(a, claimContainer));
        unacquiredAchievementList.ForEach(a => CreateNewRow(a, achievementContainer));
    }

    /// <summary>
    /// Each row gets the manager so it can claim rewards and read definitions itself.
    /// </summary>
    void CreateNewRow(Achievement achievement, GameObject container)
    {
        GameObject row = Instantiate(achievementRowPrefab, container.transform);
        AchievementRowUI rowUI = row.GetComponent<AchievementRowUI>();
        rowUI.SetAchievement(achievement, achievementManager);
    }
}
