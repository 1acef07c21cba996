using UnityEngine;

public class CommonDataManager : MonoBehaviour
{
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

    public int GetExperienceValue(int experienceLevel)
    {
        return experienceInfo.LevelExperienceInfo[experienceLevel - 1];
    }
}
