using System;

/// <summary>
/// Saved totals of one map. StarCountForLevels[n] is the number of levels with n stars.
/// </summary>
[Serializable]
public class MapInfo
{
    public int TotalServedCustomers;
    public int EarnedMoney;
    public int CompletedLevelCount;
    public int TotalStarCount;
    public int SpentCoinsToItemUpgrade;
    public int SpentDiamondsToItemUpgrade;
    public int SpentCoinsToSlotUpgrade;
    public int SpentDiamondsToSlotUpgrade;
    public int UpgradedItemCount;
    public int UpgradedSlotCount;
    public int[] StarCountForLevels;

    public MapInfo()
    {
        StarCountForLevels = new int[4];
    }

    public MapInfo(int levelCount)
    {
        StarCountForLevels = new int[4] { levelCount, 0, 0, 0 };
    }
}
