/*
 * Loads one map's asset set from Resources, builds lookup dictionaries from it, and reads the
 * map's saved unlock, map and upgrade state from SaveManager, falling back to fresh defaults.
 * SetTheData must run before any other member, since every field starts null until it does.
 * SetLevelInfo then picks one level from the loaded list. The lookups turn food and slot types
 * into prefab names.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One map's data from Resources/Data/MapNN and the player's saved progress on it. A fresh
/// save gets default progress, which is first saved by whoever changes it.
/// </summary>
public class DataManager
{
    private LevelInfo levelInfo;
    private LevelInfoList levelInfoList;
    private LevelUnlockInfo levelUnlockInfo;
    private MapInfo mapInfo;
    private UpgradeInfo upgradeInfo;
    private ItemInfoList itemInfoList;
    private SlotInfoList slotInfoList;

    /// <summary>
    /// Food type to its unlock entry, rebuilt on each SetTheData.
    /// </summary>
    private Dictionary<FoodTypeData, LevelBasedInfoItem> levelBasedUpgradeMap;
    /// <summary>
    /// Slot type to that slot's itemValue, filled from the same SlotInfos as slotTypeMap.
    /// </summary>
    private Dictionary<SlotType, int> slotLevelBasedUpgradeMap;
    private Dictionary<FoodTypeData, string> foodTypeMap;
    private Dictionary<SlotType, string> slotTypeMap;

    public LevelInfo LevelInfo { get { return levelInfo; } }
    public LevelInfoList LevelInfoList { get { return levelInfoList; } }
    public LevelUnlockInfo LevelUnlockInfo { get { return levelUnlockInfo; } }
    public MapInfo MapInfo { get { return mapInfo; } }
    public UpgradeInfo UpgradeInfo { get { return upgradeInfo; } }
    public ItemInfoList ItemInfoList { get { return itemInfoList; } }
    public SlotInfoList SlotInfoList { get { return slotInfoList; } }

    /// <summary>
    /// Food type to its unlock entry; itemValue is the 1-based level number that introduces it.
    /// </summary>
    public Dictionary<FoodTypeData, LevelBasedInfoItem> LevelBasedUpgradeMap { get { return levelBasedUpgradeMap; } }
    public Dictionary<SlotType, int> SlotLevelBasedUpgradeMap { get { return slotLevelBasedUpgradeMap; } }
    public Dictionary<FoodTypeData, string> FoodTypeMap { get { return foodTypeMap; } }
    public Dictionary<SlotType, string> SlotTypeMap { get { return slotTypeMap; } }

    public void SetTheData(int mapID)
    {
        // D2 pads to two digits, so map ID 1 gives "Map01" and map ID 12 gives "Map12"; every
        // asset path below is built under that folder, e.g. "Data/Map01/ItemInfoList".
        string mapName = string.Format("Map{0:D2}", mapID);

        itemInfoList = Resources.Load<ItemInfoList>(string.Format("Data/{0}/ItemInfoList", mapName));
        slotInfoList = Resources.Load<SlotInfoList>(string.Format("Data/{0}/SlotInfoList", mapName));
        levelInfoList = Resources.Load<LevelInfoList>(string.Format("Data/{0}/LevelInfoList", mapName));
        LevelBasedUpgradeInfo levelBasedUpgradeInfo = Resources.Load<LevelBasedUpgradeInfo>(string.Format("Data/{0}/LevelBasedUpgradeInfo", mapName));
        FoodTypeMap foodTypeMapAsset = Resources.Load<FoodTypeMap>(string.Format("Data/{0}/FoodTypeMap", mapName));

        levelBasedUpgradeMap = new Dictionary<FoodTypeData, LevelBasedInfoItem>();
        // Keyed by food type; if two entries share a type, the later one replaces the earlier
        // without an error.
        foreach (LevelBasedInfoItem levelBasedInfoItem in levelBasedUpgradeInfo.LevelBasedItems)
        {
            levelBasedUpgradeMap[levelBasedInfoItem.ItemType] = levelBasedInfoItem;
        }

        foodTypeMap = new Dictionary<FoodTypeData, string>();
        foreach (FoodTypeEntry foodTypeEntry in foodTypeMapAsset.foodTypeEntries)
        {
            foodTypeMap[foodTypeEntry.foodData] = foodTypeEntry.prefabName;
        }

        // Both slot maps are filled in one pass, one entry per slot type; a repeated slot type
        // keeps the last entry's values.
        slotLevelBasedUpgradeMap = new Dictionary<SlotType, int>();
        slotTypeMap = new Dictionary<SlotType, string>();
        foreach (SlotInfo slotInfo in slotInfoList.SlotInfos)
        {
            slotLevelBasedUpgradeMap[slotInfo.SlotType] = slotInfo.itemValue;
            slotTypeMap[slotInfo.SlotType] = slotInfo.prefabName;
        }

        // Without a save for this map, the defaults are sized by the map's level count and are not
        // written back here.
        levelUnlockInfo = SaveManager.GetLevelUnlockInfo(mapName) ?? new LevelUnlockInfo(levelInfoList.LevelList.Count);
        mapInfo = SaveManager.GetMapInfo(mapName, "main") ?? new MapInfo(levelInfoList.LevelList.Count);
        // Goes through ChangeUpgradeInfo so the upgrade state can later be reloaded on its own
        // with the same lookup and fallback.
        ChangeUpgradeInfo(mapID);
    }

    /// <summary>
    /// levelID is 0-based. The level is the loaded asset itself, not a copy.
    /// </summary>
    public void SetLevelInfo(int levelID)
    {
        // An ID outside the loaded list throws instead of returning a default.
        levelInfo = levelInfoList.LevelList[levelID];
    }

    public void ChangeUpgradeInfo(int mapID)
    {
        // Without a saved upgrade state for the map, a new UpgradeInfo built from mapID and 1 is
        // used and not saved.
        upgradeInfo = SaveManager.GetMapUpgradeInfo(string.Format("Map{0:D2}", mapID)) ?? new UpgradeInfo(mapID, 1);
    }

    public int GetLastUnlockedLevelId()
    {
        // Returns the index of the first level with no stars; stars {3, 2, 0, 0} give i=0 (3), i=1
        // (2), then return 2.
        for (int i = 0; i < levelUnlockInfo.LevelStars.Length; i++)
        {
            if (levelUnlockInfo.LevelStars[i] <= 0)
            {
                return i;
            }
        }
        // When every level has stars, the last index is returned; an empty array would give -1.
        return levelUnlockInfo.LevelStars.Length - 1;
    }

    public string GetFoodTypeString(FoodTypeData foodType)
    {
        string prefabName;
        // A type missing from the map leaves prefabName null, so callers get null instead of an
        // exception.
        foodTypeMap.TryGetValue(foodType, out prefabName);
        return prefabName;
    }

    public string GetSlotTypeString(SlotType slotType)
    {
        string prefabName;
        // Same lookup for slots; an unknown slot type yields null.
        slotTypeMap.TryGetValue(slotType, out prefabName);
        return prefabName;
    }
}
