/*
 * ScriptableObject listing per-food entries with an int value and a tutorial flag. Clone copies
 * the list but shares the entries, and DataChecker reads itemValue as an unlock level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class LevelBasedUpgradeInfo : ScriptableObject {
    public List<LevelBasedInfoItem> LevelBasedItems;

    public void Clone (LevelBasedUpgradeInfo cloneFrom) {
        LevelBasedItems = new List<LevelBasedInfoItem> (cloneFrom.LevelBasedItems);
    }
}

[Serializable]
public class LevelBasedInfoItem {
    public FoodTypeData ItemType;
    public int itemValue;
    public bool TutorialDisabled;
}
