/// <summary>
/// Map parts are keyed "MapNN" and kept for purchased maps only.
/// </summary>
public interface IStorageData
{
    /// <summary>
    /// Each setter stores one part. The map-scoped parts take the same mapId string that their Has
    /// and Get methods take.
    /// </summary>
    void SetDeviceID(string deviceID);
    void SetExpLevels(int expLevels);
    void SetExpPoints(int expPoints);
    void SetCoins(int coins);
    void SetDiamond(int diamond);
    void SetProgressInfo(ProgressInfo progressInfo);
    /// <summary>
    /// The purchase flag has no Has method, so GetMapPurchased alone answers for a map.
    /// </summary>
    void SetMapPurchased(string mapId, bool isPurchased);
    void SetLevelUnlockInfo(string mapId, LevelUnlockInfo levelUnlockInfo);
    void SetUpgradeInfo(string mapId, UpgradeInfo upgradeInfo);
    void SetAchievements(string mapId, AchievementContainer achievements);
    void SetMapInfo(string mapId, MapInfo mapInfo);

    /// <summary>
    /// The money and experience getters take no key, matching their setters.
    /// </summary>
    int GetExpPoints();
    int GetExpLevels();
    int GetCoins();
    int GetDiamond();
    /// <summary>
    /// Each Has method pairs with the Get of the same part and, where present, the same mapId.
    /// </summary>
    bool HasProgressInfo();
    ProgressInfo GetProgressInfo();
    bool GetMapPurchased(string mapId);
    bool HasLevelUnlockInfo(string mapId);
    LevelUnlockInfo GetLevelUnlockInfo(string mapId);
    bool HasUpgradeInfo(string mapId);
    UpgradeInfo GetUpgradeInfo(string mapId);
    bool HasMapInfo(string mapId);
    MapInfo GetMapInfo(string mapId);
    bool HasAchievements(string mapId);
    AchievementContainer GetAchievements(string mapId);
}
