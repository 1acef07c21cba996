using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved upgrade level (1 to 4) of every food and slot of a map, keyed by FoodTypeData.ToString()
/// and SlotType.ToString().
/// </summary>
[Serializable]
public class UpgradeInfo
{
    public Dictionary<string, int> UpgradeValues;

    public UpgradeInfo()
    {
        UpgradeValues = new Dictionary<string, int>();
    }

    public UpgradeInfo(int mapID, int initialValue) : this()
    {
        ItemInfoList itemInfoList = Resources.Load<ItemInfoList>(string.Format("Data/Map{0:D2}/ItemInfoList", mapID));
        SlotInfoList slotInfoList = Resources.Load<SlotInfoList>(string.Format("Data/Map{0:D2}/SlotInfoList", mapID));

        foreach (ItemInfo itemInfo in itemInfoList.ItemInfos)
        {
            UpgradeValues[itemInfo.ItemFoodType.ToString()] = initialValue;
        }
        foreach (SlotInfo slotInfo in slotInfoList.SlotInfos)
        {
            UpgradeValues[slotInfo.SlotType.ToString()] = initialValue;
        }
    }
}
