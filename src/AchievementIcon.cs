/*
 * Badge that shows how many achievements are ready to claim. On Awake it finds the manager, hides
 * itself when no manager exists, and subscribes Refresh to the load, accomplish and claim events.
 */
using System;
using UnityEngine;
using UnityEngine.UI; 
using I2.Loc;

public class AchievementIcon : MonoBehaviour
{
    public GameObject notificationHolder;
    public Text notificationText;

    [Header("External Dependencies")]
    public AchievementMenuUI achievementMenu;
    public AchievementManager achievementManager;

    private void Awake()
    {
        achievementManager = FindObjectOfType<AchievementManager>(); 
        gameObject.SetActive(achievementManager != null);

        if (achievementManager)
        {
            achievementManager.OnLoadNotifier += () => Refresh();
            achievementManager.OnAccomplishNotifier += (accomplishedList) => Refresh();
            achievementManager.OnClaimNotifier += (achievement) => Refresh();
        }
    }

    public void Refresh()
    {
        int notificationCount = 0;

        foreach (Achievement ach in achievementManager.GetAchievements())
        {
            // Only ACCOMPLISHED entries count; claimed and unaccomplished ones do not.
            if (ach.status == Achievement.Status.ACCOMPLISHED) notificationCount++;
        }

        notificationHolder.SetActive(notificationCount > 0);
        // Counts above nine show as "9+", so 12 accomplished achievements display "9+".
        notificationText.text = notificationCount > 9 ? "9+" : Convert.ToString(notificationCount);
    }
}
