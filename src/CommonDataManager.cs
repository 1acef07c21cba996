using UnityEngine;

/// <summary>
/// Game-wide data that does not belong to one map; it lives on the persistent prefab.
/// </summary>
public class CommonDataManager : MonoBehaviour
{
    /// <summary>
    /// Number of maps whose data ships; map IDs run from 1 to this value.
    /// </summary>
    public const int TOTAL_MAP_COUNT = 1;

    public static CommonDataManager Instance;

    private ExperienceInfo experienceInfo;

    /// <summary>
    /// Read from the save on each get, so a restore from the cloud is seen at once; a caller that
    /// changes the returned object saves it with SaveManager.SaveProgressInfo.
    /// </summary>
    public ProgressInfo CommonProgressInfo
    {
        get { return SaveManager.GetProgressInfo() ?? new ProgressInfo(); }
    }

    void Awake()
    {
        Instance = this;
        experienceInfo = Resources.Load<ExperienceInfo>("Data/ExperienceInfo");
    }

    /// <summary>
    /// Experience points needed to finish the given experience level; levels start at 1.
    /// </summary>
    public int GetExperienceValue(int experienceLevel)
    {
        return experienceInfo.LevelExperienceInfo[experienceLevel - 1];
    }
}
