using System;

/// <summary>
/// Saved progress over all maps; index mapID - 1 of each array belongs to that map.
/// </summary>
[Serializable]
public class ProgressInfo
{
    public int[] CompletedLevelCounts;
    public int[] TotalStarCounts;
    public int PlayCountForExp;

    public ProgressInfo()
    {
        CompletedLevelCounts = new int[CommonDataManager.TOTAL_MAP_COUNT];
        TotalStarCounts = new int[CommonDataManager.TOTAL_MAP_COUNT];
    }
}
