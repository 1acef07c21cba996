/*
 * Shows or hides a machine's children according to the level that unlocks its food type. Start
 * registers the component in GamePlayController's level-based list. ArrangeMachineActivations,
 * which Upgrade also runs, looks up the unlock level in DataManager's LevelBasedUpgradeMap. If
 * that level is no later than one past the last unlocked level, it activates each child whose name
 * lacks "Lock" and deactivates the "Lock" ones; otherwise it does the reverse.
 */
using UnityEngine;

public class LevelBasedUpgrader : MonoBehaviour, IUpgradable {

    /// <summary>
    /// The food type for this upgrader.
    /// </summary>
    public FoodTypeData foodTypeID;

    private void Start()
    {
        GamePlayController.Instance.LevelBasedUpgradables.Add(this);
    }

    public void ArrangeMachineActivations()
    {
        // Stays 0 when the map has no entry, so a food type missing from the map is treated as
        // unlocking at level 0.
        int currentLevelID = 0;

        LevelBasedInfoItem currentLevelBasedInfoItem;

        GamePlayController.Instance.DataManager.LevelBasedUpgradeMap.TryGetValue(foodTypeID, out currentLevelBasedInfoItem);
        if(currentLevelBasedInfoItem!=null)
            currentLevelID = currentLevelBasedInfoItem.itemValue;

        // if this upgradable machine is unlocked
        if (currentLevelID >= 0 && currentLevelID <= GamePlayController.Instance.DataManager.GetLastUnlockedLevelId()+1 )
        {
            // When the cheat option for removing unlocked items is on, items whose level is above
            // one past the last played level fall through to the locked layout.
            if (!Cheater.IsActive || !Cheater.Instance.CheaterOptions.EnableRemovalOfUnlockedItems || currentLevelID <= GamePlayController.Instance.LastPlayedLevelID+1)
            {
                // make it active
                for (int i = 0; i < transform.childCount; i++)
                {
                    // other than lock
                    if (!transform.GetChild(i).name.Contains("Lock"))
                    {
                        transform.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                }

                //Play level unlocked animation if item was just unlocked
                if (currentLevelID == GamePlayController.Instance.DataManager.GetLastUnlockedLevelId()+1 && currentLevelID==GamePlayController.Instance.LastPlayedLevelID + 1)
                {
                    // Reached only when the unlock level is one past both the last unlocked and
                    // the last played level; for example, both at 4 gives level 5.
                    GamePlayController.Instance.MenuManager.ParticleManager.CreateTheAnimation(ParticleManager.Instance.StarShineParticle, transform.position, true);
                }
                return;
            }            
        }
        // make it inactive
        for (int i = 0; i < transform.childCount; i++)
        {
            // other than lock
            if (!transform.GetChild(i).name.Contains("Lock"))
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }



    }

    public string GetPrefabName()
    {
        return foodTypeID.ToString();
    }

    public Sprite GetSprite()
    {
        return null;
    }

    public void Upgrade()
    {
        ArrangeMachineActivations();
    }

    public bool NoMultiplierForUpgradeMenu()
    {
        return false;
    }
}
