/*
 * Keeps live achievement progress for the current map and connects it to saves and listeners.
 * Start picks a definition list, then LoadStoredAchievements either rebuilds progress from saved
 * data merged with the definitions or clones fresh defaults, and raises the load event.
 * UpdateAchievements advances unaccomplished entries and raises the accomplish event; ClaimReward
 * moves an accomplished entry to claimed and raises the claim event. Neither call saves, so
 * callers follow with SaveAchievements. Progress objects live in the container, while rewards and
 * messages come from the definition list by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    #region Event Declarations

    public delegate void OnAccomplish(LinkedList<Achievement> achivementList);
    public OnAccomplish OnAccomplishNotifier;

    public delegate void OnClaim(Achievement achivement);
    public OnClaim OnClaimNotifier;

    public delegate void OnLoad();
    public OnLoad OnLoadNotifier;

    #endregion

    public AchievementList defaultAchievementList;
    /// <summary>
    /// Set by the handler that Start adds to OnLoadNotifier and cleared at the start of each stored
    /// load. RegisterOnLoadListener uses it to replay a load that has already happened.
    /// </summary>
    public bool HasLoadedBefore;

    AchievementContainer achievementContainer;

    void Start()
    {
        // Runs before the default list is chosen. It leaves the manager with a null list, so the
        // fallback load below still applies.
        if (AchievementInitHelper.NeedsUpdate())
        {
            AchievementInitHelper.Update(this);
        }

        if (defaultAchievementList == null)
        {
            // The path pads the map id to two digits: mapID 3 loads "Data/Map03/AchievementList".
            defaultAchievementList = Resources.Load<AchievementList>(string.Format("Data/Map{0:D2}/AchievementList", GamePlayController.Instance.mapID));
        }

        if (defaultAchievementList)
        {
            OnLoadNotifier += () => 
            {
                HasLoadedBefore = true;
            };

            LoadStoredAchievements();
        } 
    }

    /*
     * Useful for updates and reactivated old maps
     */
    public void SetAchievementlist(AchievementList achievementList)
    {
        defaultAchievementList = achievementList;

        if (achievementList)
        {
            LoadStoredAchievements();
        }
    }

    public void LoadStoredAchievements()
    {
        HasLoadedBefore = false;

        // An empty or missing save falls back to the defaults; otherwise the save is merged with
        // the current definitions.
        string loadedData = SaveManager.GetAchievements(defaultAchievementList.listName);

        if (string.IsNullOrEmpty(loadedData))
        {
            LoadDefaultAchievements();
        }
        else
        {
            var storedAchievementContainer = StringSerializer.DeserializeObject<AchievementContainer>(loadedData);
            Achievement[] storedAchievements = storedAchievementContainer.data;

            storedAchievements = ResolveInequalityInAchievements(storedAchievements);

            foreach (Achievement storedAchievement in storedAchievements)
            {
                // Single throws unless exactly one definition has this id. After the merge, every
                // stored id exists in the definitions.
                var defaultAchievement = defaultAchievementList.achievements.Single(ach => storedAchievement.id.Equals(ach.id));
                // These fields are not serialized, so they are copied back from the definition on
                // every load.
                storedAchievement.key = defaultAchievement.key;
                storedAchievement.requiredValue = defaultAchievement.requiredValue;
                storedAchievement.strategy = defaultAchievement.strategy;
            }

            achievementContainer = AchievementContainer.Create(storedAchievements);

            if (OnLoadNotifier != null)
            {
                OnLoadNotifier();
            }
        }
    }

    /// <summary>
    /// Drops saved entries whose id is no longer defined and appends clones of definitions missing
    /// from the save, with saved entries kept first. For example, saved A and B with definitions B
    /// and C give B followed by a fresh C.
    /// </summary>
    Achievement[] ResolveInequalityInAchievements(Achievement[] storedAchievements)
    {
        List<Achievement> resolvedAchievements = new List<Achievement>();
        
        // Add Default Missing Achievements 
        var missingInStored = defaultAchievementList.achievements.Where(defaultAchieve => !storedAchievements.Contains(defaultAchieve,
                            new AchievementIDComparer()))
                            .Select(defaultAchieve => defaultAchieve.Clone())
                            .ToArray();

        // Add Stored Modified Achievements
        var ModifiedAchievements = storedAchievements.Where(stored => defaultAchievementList.achievements.Contains(stored,
                          new AchievementIDComparer()))
            .ToArray();

        resolvedAchievements.AddRange(ModifiedAchievements);
        resolvedAchievements.AddRange(missingInStored);

        return resolvedAchievements.ToArray();
    }

    public void LoadDefaultAchievements()
    {
        if (defaultAchievementList)
        {
            // The saved data for this list is erased before fresh clones replace it in memory.
            EraseAchievements();

            Achievement[] achievements = new Achievement[defaultAchievementList.achievements.Length];

            for (int a = 0; a < defaultAchievementList.achievements.Length; a++)
            {
                achievements[a] = defaultAchievementList.achievements[a].Clone();
            }

            achievementContainer = AchievementContainer.Create(achievements);
            if(OnLoadNotifier != null)
            {
                OnLoadNotifier();
            }
        }
        else
        {
            throw new System.ArgumentNullException("Achievement List cannot be null!");
        }
    }

    public LinkedList<Achievement> UpdateAchievements(Dictionary<string, int> status)
    {
        LinkedList<Achievement> achievedList = new LinkedList<Achievement>();
        // Only UNACCOMPLISHED entries change, so accomplished and claimed ones keep their values.
        foreach (Achievement achievement in achievementContainer.data)
        {
            if (achievement.status == Achievement.Status.UNACCOMPLISHED)
            {
                achievement.UpdateStatus(status);

                if (achievement.IsAchieved())
                {
                    achievement.status = Achievement.Status.ACCOMPLISHED;
                    // The returned list holds the definition entries, which carry messages and
                    // rewards, not the progress objects.
                    achievedList.AddLast(defaultAchievementList.GetAchievementByID(achievement.id));
                }
            }
        }

        // The event fires even when nothing was accomplished, passing an empty list.
        if (OnAccomplishNotifier != null)
        {
            OnAccomplishNotifier(achievedList);
        }
        return achievedList;
    }

    public Dictionary<MoneyType, int> ClaimReward(string achievementID)
    {
        Achievement achievement = defaultAchievementList.GetAchievementByID(achievementID);
        // Status comes from the progress copy, while the rewards and the event argument come from
        // the definition entry.
        Achievement.Status achievementStatus = achievementContainer.GetAchievementByID(achievementID).status;

        if (achievement == null)
        {
            throw new System.ArgumentException("Achievement not found by ID: " + achievementID);
        }
        // Only ACCOMPLISHED entries can be claimed, so a second claim throws because the first one
        // set CLAIMED.
        if (achievementStatus != Achievement.Status.ACCOMPLISHED)
        {
            throw new System.ArgumentException("Achievement cannot be claimed, ID: " + achievementID
                + "  Status: " + achievementStatus);
        }

        SetAchievementStatus(achievementID, Achievement.Status.CLAIMED);

        if (OnClaimNotifier != null)
        {
            OnClaimNotifier(achievement);
        }

        return achievement.GetRewards();
    }

    public void SetAchievementStatus(string id, Achievement.Status status)
    {
        achievementContainer.GetAchievementByID(id).status = status;
    }

    public Achievement[] GetAchievements()
    {
        return achievementContainer.data;
    }

    public void SaveAchievements()
    {
        SaveManager.SaveAchievements(defaultAchievementList.listName, StringSerializer.SerializeObject(achievementContainer));
    }

    public void EraseAchievements()
    {
        SaveManager.EraseAchievements(defaultAchievementList.listName);
    }

    /// <summary>
    /// A listener added after loading is called at once, so it does not miss the load event.
    /// </summary>
    public void RegisterOnLoadListener(OnLoad listener)
    {
        OnLoadNotifier += listener;
        if (HasLoadedBefore)
        {
            listener();
        }
    }
}
